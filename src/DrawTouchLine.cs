/*
 * Lets the player trace a stroke by touching its path nodes in order. While the button is held,
 * nodes near the pointer that continue from the next expected node are added to a LineRenderer.
 * Reaching the last node reports completion to GameController; releasing early rewinds the line
 * frame by frame and lets the trace restart. Init must run first, and presses only count while
 * GameController.IsTouchEnabled is true.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class DrawTouchLine : MonoBehaviour
{
    private List<Vector3> m_Nodes = null;
    private LineRenderer m_LineRenderer = null;
    public iTweenPath m_iTweenPath;
    public Vector2 m_RectSize = new Vector2(1, 1);
    private bool m_IsTouchEnabled = false;

    private int m_Count = 0;

    private Rect m_Rect;

    public void Init()
    {
        m_Nodes = m_iTweenPath.nodes;
        m_LineRenderer = GetComponent<LineRenderer>();
        m_IsTouchEnabled = true;
        m_Count = 0;
    }
    void Update()
    {
        if (m_IsTouchEnabled)
        {
            if (Input.GetMouseButton(0) && m_Count < m_Nodes.Count && GameController._instance.IsTouchEnabled)
            {
                Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                GetTouchContainsPoint(touchPos);
            }
            else if (Input.GetMouseButton(0) && m_Count == m_Nodes.Count || Input.GetMouseButtonUp(0) && m_Count == m_Nodes.Count)
            {
                // Because && binds tighter than ||, this branch runs when every node is drawn and
                // the button is either held or just released.
                GameController._instance.DrawReadyLine(false, Vector3.zero);
                m_IsTouchEnabled = false;
            }
            else if (Input.GetMouseButtonUp(0) && m_Count < m_Nodes.Count)
            {
                m_IsTouchEnabled = false;
                StartCoroutine(ClearDrawLine());
            }
        }
    }


    private void GetTouchContainsPoint(Vector3 touchPoint)
    {
        Rect rect = new Rect();
        // The box centre is offset from the touch by half the size: a touch at (5,5) with size
        // (1,1) centres the box at (4.5,4.5).
        rect.center = new Vector2(touchPoint.x, touchPoint.y) - m_RectSize / 2;
        rect.size = m_RectSize;
        m_Rect = rect;
        List<Vector3> samplePoint = new List<Vector3>();
        // Only nodes at or after m_Count that form an unbroken run inside the box are collected; a
        // node joins only if its predecessor was the last one collected.
        for (int i = 0; i < m_Nodes.Count; i++)
        {
            if (rect.Contains(m_Nodes[i]) && i >= m_Count)
            {
                if (samplePoint.Count == 0)
                {
                    samplePoint.Add(m_Nodes[i]);
                }
                else if (samplePoint[samplePoint.Count - 1] == m_Nodes[i - 1])
                {
                    samplePoint.Add(m_Nodes[i]);
                }
            }
        }
        // Because DrawLine advances m_Count, a whole run that starts at the expected node is drawn
        // in one call. With m_Count 2 and nodes 2 and 3 collected, m_Count becomes 4.
        for (int i = 0; i < samplePoint.Count; i++)
        {
            if (samplePoint[i] == m_Nodes[m_Count])
            {
                DrawLine();
            }
        }
    }

    private void DrawLine()
    {
        m_LineRenderer.positionCount = m_Count + 1;
        m_LineRenderer.SetPosition(m_Count, m_Nodes[m_Count]);
        m_Count++;
    }

    private IEnumerator ClearDrawLine()
    {
        List<Vector3> clearPath = new List<Vector3>();
        for (int i = 0; i < m_Count; ++i)
        {
            clearPath.Add(m_Nodes[i]);
        }
        // Shrinks the line by one position per frame. With m_Count 5 the counts go 4, 3, 2, 1,
        // leaving one point that the next DrawLine overwrites.
        for (int i = clearPath.Count - 1; i > 0; i--)
        {
            m_LineRenderer.positionCount = i;
            yield return 0;
        }
        m_IsTouchEnabled = true;
        m_Count = 0;
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(m_Rect.center, m_Rect.size);
    }
}
