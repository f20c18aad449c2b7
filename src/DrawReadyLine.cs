/*
 * Reveals a path's nodes on a LineRenderer in two steps: DrawStart adds the first two nodes, and
 * DrawEnd appends every remaining node at once. m_CurrentIndex carries the position between the
 * two calls, so DrawStart must run first and the path needs at least two nodes.
 */
using UnityEngine;
using System.Collections.Generic;

public class DrawReadyLine : MonoBehaviour
{
    public iTweenPath m_Path;
    private List<Vector3> m_DrawPathPoint = null;
    private int m_CurrentIndex = 0;
    private LineRenderer m_LineRenderer = null;
    void Awake()
    {
        if (m_Path == null)
        {
            print("iTweenPath is Null!!!");
            return;
        }
        m_LineRenderer = transform.GetComponent<LineRenderer>();
        m_DrawPathPoint = m_Path.nodes;
        m_CurrentIndex = 0;
    }
    public void DrawStart()
    {
        m_LineRenderer.positionCount = m_CurrentIndex + 1;
        m_LineRenderer.SetPosition(m_CurrentIndex, m_DrawPathPoint[m_CurrentIndex]);
        m_CurrentIndex++;

        m_LineRenderer.positionCount = m_CurrentIndex + 1;
        m_LineRenderer.SetPosition(m_CurrentIndex, m_DrawPathPoint[m_CurrentIndex]);
        m_CurrentIndex++;
    }
    public void DrawEnd()
    {
        // With five nodes, DrawStart leaves two positions and this loop adds indices 2 to 4, so
        // positionCount ends at 5.
        for (int i = m_CurrentIndex; i < m_DrawPathPoint.Count; i++)
        {
            m_LineRenderer.positionCount = m_CurrentIndex + 1;
            m_LineRenderer.SetPosition(m_CurrentIndex, m_DrawPathPoint[m_CurrentIndex]);
            m_CurrentIndex++;
        }
    }
}
