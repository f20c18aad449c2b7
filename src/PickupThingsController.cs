/*
 * Holds the child pickup groups and shows the group for a given stroke index with the configured
 * scale. It remembers that index so Hide shrinks the same group.
 */
using UnityEngine;

public class PickupThingsController : MonoBehaviour
{
    private ListOfPickupThing[] m_List;
    private int m_CurrentIndex = 0;
    public Vector3 m_Scale = Vector3.one;

    void Awake()
    {
        m_List = transform.GetComponentsInChildren<ListOfPickupThing>();
    }

    public void ShowByIndex(int index)
    {
        m_CurrentIndex = index;
        m_List[index].Scale = m_Scale;
        StartCoroutine(m_List[index].ShowThings());
    }
    public void Hide()
    {
        StartCoroutine(m_List[m_CurrentIndex].HideThings());
    }

    private static bool isPlaying = false;
}
