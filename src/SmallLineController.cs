/*
 * Draws a list of lines one after another and repeats the cycle. Each path in m_Paths is drawn by
 * the DrawSmallLine at the same index, and Update starts it through StartAnimation after
 * m_TimesDeltaTime. DrawOverEvent advances to the next index. After the last path it sets a 10 s
 * pause, after which Update clears every line and starts again from path 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SmallLineController : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it holds the most recently woken instance.
    /// </summary>
    public static SmallLineController _instance;

    public List<iTweenPath> m_Paths;
    public List<DrawSmallLine> m_SmallLines;

    public float m_TimesDeltaTime;
    private int m_MaxTimes;
    private int m_CurrentTimes;
    private int m_LastTimes;
    private float m_DeltaTime;
    private bool m_IsClear;
    // Use this for initialization
    void Awake () {
        _instance = this;
        m_DeltaTime = 0;
        // The cycle length comes from m_Paths, so m_SmallLines needs at least as many entries.
        m_MaxTimes = m_Paths.Count;
        m_CurrentTimes = 0;
        m_LastTimes = -1;
        m_IsClear = true;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_DeltaTime > 0)
        {
            m_DeltaTime -= Time.deltaTime;
        }
        else
        {
            // Starts each index once: m_LastTimes holds the index already started, and
            // DrawOverEvent resets it to -1 so index 0 starts again.
            if (m_LastTimes != m_CurrentTimes)
            {
                m_LastTimes = m_CurrentTimes;
                StartCoroutine(StartAnimation());
            }
            if(!m_IsClear)
            {
                for (int i = 0; i < m_SmallLines.Count; i++)
                {
                    m_SmallLines[i].ClearLine();
                }
                m_IsClear = true;
            }
        }
	}

    IEnumerator StartAnimation()
    {
        if(m_TimesDeltaTime == 0)
        {
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(m_TimesDeltaTime);
        }
        // Reads m_CurrentTimes after the wait, not when the coroutine began.
        m_SmallLines[m_CurrentTimes].StartDrawLine(m_Paths[m_CurrentTimes]);
    }

    public void DrawOverEvent()
    {
        if (m_CurrentTimes + 1 < m_MaxTimes)
        {
            m_CurrentTimes++;
        }
        else
        {
            m_CurrentTimes = 0;
            m_LastTimes = -1;
            m_DeltaTime = 10;
            m_IsClear = false;
        }
    }
}
