/*
 * Animates a line along a path sampled by iTween.GetDrawPath, adding up to m_DrawSpeed points per
 * frame to a LineRenderer, then calls SmallLineController._instance.DrawOverEvent once the last
 * point is placed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrawSmallLine : MonoBehaviour
{
    private iTweenPath m_SPath = null;
    public iTweenPath SPath
    {
        get { return m_SPath; }
        set { m_SPath = value; }
    }
    private List<Vector3> m_DrawPath = null;
    private LineRenderer m_SLineR = null;
    public int m_DrawSpeed = 1;

    private bool isDoAction = false;
    public bool IsDoAction
    {
        get { return isDoAction; }
        set { isDoAction = value; }
    }


    void Awake()
    {
        m_SLineR = GetComponent<LineRenderer>();
    }


    public void StartDrawLine(iTweenPath path)
    {
        SPath = path;
        m_DrawPath = iTween.GetDrawPath(SPath.nodes.ToArray());
        StartCoroutine(DrawLine());
    }
    public void ClearLine()
    {
        m_SLineR.positionCount = 0;
    }

    private IEnumerator DrawLine()
    {
        for (int i = 0; i < m_DrawPath.Count; )
        {


            // Points are appended by growing positionCount, so the renderer must start empty, and
            // ClearLine resets it. With 10 points and speed 3 the frames add 3, 3, 3 and 1.
            for (int j = 0; j < m_DrawSpeed && i < m_DrawPath.Count; ++j, ++i)
            {
                m_SLineR.positionCount++;
                m_SLineR.SetPosition(i, m_DrawPath[i]);
            }
            yield return 0;
        }
        SmallLineController._instance.DrawOverEvent();
    }
}
