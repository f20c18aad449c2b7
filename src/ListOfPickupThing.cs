/*
 * Pops up the child pickups one every 0.1 seconds, each chained to the one before it so they must
 * be collected in order. It then enables their triggers and tells GameController the display is
 * over. HideThings shrinks them one per frame.
 */
using UnityEngine;
using System.Collections;

public class ListOfPickupThing : MonoBehaviour
{
    private PickupThing[] m_Things;
    private Vector3 m_Scale;
    public Vector3 Scale
    {
        get { return m_Scale; }
        set { m_Scale = value; }
    }
    void Start()
    {
        m_Things = transform.GetComponentsInChildren<PickupThing>();
    }

    private static bool isPlaying = false;
    public IEnumerator ShowThings()
    {
        for (int i = 0; i < m_Things.Length; i++)
        {
            m_Things[i].ShowActionTarget = Scale;
            if (i == 0)
            {
                m_Things[i].Show();
            }
            else
            {
                m_Things[i].Show(m_Things[i - 1]);
            }
            yield return new WaitForSeconds(0.1f);
        }
        // Triggers are enabled only after all items have appeared, so none can be collected
        // mid-animation.
        for (int i = 0; i < m_Things.Length; i++)
        {
            m_Things[i].IsTriggerEnabledForShow = true;
        }
        GameController._instance.PickupThingsShowOverEvent();
    }

    public IEnumerator HideThings()
    {
        for (int i = 0; i < m_Things.Length; i++)
        {
            m_Things[i].Hide();

            yield return 0;
        }


    }
}
