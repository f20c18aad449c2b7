/*
 * Reveals child markers one at a time: each ShowIndex call picks the next SpriteRenderer child,
 * and Update eases its scale toward one. Calls after the last marker do nothing.
 */
using System.Collections.Generic;
using UnityEngine;

public class TipsIndex : MonoBehaviour {

    private List<Transform> m_TipsIndexs;
    private int m_MaxIndex;
    private int m_CurrentIndex;
    private bool m_IsShowIndex;

    private Transform m_CurrentTips;
    // Use this for initialization
    void Awake () {
        m_TipsIndexs = new List<Transform>();
        // GetComponentsInChildren also returns a SpriteRenderer on this object itself; the order
        // it returns sets the reveal order.
        SpriteRenderer[] tipsIndexs = transform.GetComponentsInChildren<SpriteRenderer>();
        for (int i = 0; i < tipsIndexs.Length; i++)
        {
            m_TipsIndexs.Add(tipsIndexs[i].transform);
        }
        m_MaxIndex = m_TipsIndexs.Count;
        m_CurrentIndex = 0;

        m_IsShowIndex = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(m_IsShowIndex)
        {
            // Each frame covers 5 * deltaTime of the remaining gap, about 8% at 60 fps, so growth
            // slows near one and snaps once within 0.05.
            m_CurrentTips.localScale = Vector3.Lerp(m_CurrentTips.localScale, Vector3.one, Time.deltaTime * 5);
            if(Vector3.Distance(m_CurrentTips.localScale, Vector3.one) < 0.05f)
            {
                m_CurrentTips.localScale = Vector3.one;
                m_IsShowIndex = false;
            }
        }
	}

    public void ShowIndex()
    {
        if (m_CurrentIndex >= m_MaxIndex) return;
        // A call while a marker is still growing switches to the new one, and the earlier marker
        // stays at its current scale.
        m_CurrentTips = m_TipsIndexs[m_CurrentIndex];
        m_CurrentIndex++;
        m_IsShowIndex = true;
    }

}
