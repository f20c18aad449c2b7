/*
 * Plays the hint animation for one stroke. It marks the start with a dot sprite, waits half a
 * second and plays a sound. It then grows a LineRenderer along the iTween-sampled path while a
 * second sprite rides the tip and turns to face the direction of travel. When the tip reaches the
 * last point, it calls GameController.DrawReadyLine with the path's first point, which starts that
 * stroke's ready line.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrawTipsLine : MonoBehaviour
{

    private iTweenPath m_TipsPath = null;
    public iTweenPath TipsPath
    {
        get { return m_TipsPath; }
        set { m_TipsPath = value; }
    }

    private SpriteRenderer m_StartPrefab = null;
    public SpriteRenderer StartPrefab
    {
        get { return m_StartPrefab; }
        set { m_StartPrefab = value; }
    }
    private SpriteRenderer m_EndPrefab = null;
    public SpriteRenderer EndPrefab
    {
        get { return m_EndPrefab; }
        set { m_EndPrefab = value; }
    }

    private TipsIndex m_TipsIndex = null;
    private DrawReadyLine m_DrawTouchLineEnd = null;
    private LineRenderer m_LineRenderer = null;
    private List<Vector3> m_DrawPath = null;
    private SpriteRenderer m_StartSprite = null;
    private SpriteRenderer m_EndSprite = null;
    public int m_DrawSpeed = 1;
    public Vector3 m_DotSize = Vector3.one;

    //落墨后音效
    public AudioClip m_fly;

    public void StartDrawLine(iTweenPath tipsPath, SpriteRenderer startPrefab, SpriteRenderer endPrefab)
    {
        StartPrefab = startPrefab;
        EndPrefab = endPrefab;
        TipsPath = tipsPath;
        m_DrawPath = iTween.GetDrawPath(TipsPath.nodes.ToArray());

        m_StartSprite = Instantiate(StartPrefab, m_DrawPath[0], Quaternion.identity);
        m_StartSprite.transform.localScale = m_DotSize;
        m_LineRenderer = GetComponent<LineRenderer>();
        StartCoroutine(DrawLine());
    }
    private IEnumerator DrawLine()
    {
        yield return new WaitForSeconds(0.5f);

        m_fly = (AudioClip)Resources.Load("Audios/LetterAudios/word_fly");
        AudioSource.PlayClipAtPoint(m_fly, new Vector3(0, 0, -10), 1.0f);

        m_EndSprite = Instantiate(EndPrefab, m_DrawPath[0], Quaternion.identity);
        m_EndSprite.transform.localScale = m_DotSize;
        // Each outer pass is one frame. The inner loop advances i by up to m_DrawSpeed points and
        // stops early at the last point, and the outer i++ then moves past the last one drawn.
        // With speed 3, the first frame writes points 0, 1 and 2.
        for (int i = 0; i < m_DrawPath.Count; i++)
        {
            Vector3 startPoint = m_DrawPath[i];
            for (int j = 0; j < m_DrawSpeed; j++)
            {
                // Writing at index i hits the newest slot only while positionCount equals i + 1,
                // which holds when the renderer starts with no positions.
                m_LineRenderer.positionCount++;
                m_LineRenderer.SetPosition(i, m_DrawPath[i]);
                if (j + 1 < m_DrawSpeed)
                {
                    if (i + 1 < m_DrawPath.Count)
                    {
                        i++;
                    }
                    else
                    {
                        break;
                    }
                }
            }
            Vector3 endPoint = m_DrawPath[i];
            m_EndSprite.transform.position = endPoint;
            // This is the angle of the segment covered this frame, measured from +x; subtracting
            // 90 measures it from +y. For example, a move straight to the right gives -90 degrees.
            float angle = Mathf.Atan2(endPoint.y - startPoint.y, endPoint.x - startPoint.x) * Mathf.Rad2Deg - 90f;
            m_EndSprite.transform.localRotation = Quaternion.AngleAxis(angle, Vector3.forward);
            yield return 0;
        }
        GameController._instance.DrawReadyLine(true, m_DrawPath[0]);
    }

}
