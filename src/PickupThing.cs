/*
 * Animates a pickup's scale in and out, and hides it when the player's collider enters it once the
 * previous pickup in its chain has been collected. Show and Hide set a target and Update lerps
 * toward it, flipping m_IsShowing when an animation finishes. The collider is enabled only while
 * GameController allows touch.
 */
using UnityEngine;
using System.Collections;

public class PickupThing : MonoBehaviour
{
    private bool m_IsStartAction = false;

    private bool m_IsShowing = false;

    private bool m_IsTrigger = false;

    private bool m_IsTriggerEnabledForShow = false;
    private bool m_IsTroggerEnabledForPlayer = false;
    private PickupThing m_LastThing;
    private float m_ActionTime = 0f;
    private Vector3 m_ShowActionTarget;
    public Vector3 ShowActionTarget
    {
        get { return m_ShowActionTarget; }
        set { m_ShowActionTarget = value; }
    }
    private Vector3 m_ActionTarget;
    private BoxCollider m_BoxCollider = null;

    void Start()
    {

        m_IsStartAction = false;
        m_IsShowing = false;
        IsTrigger = false;
        m_IsTriggerEnabledForShow = false;
        ShowActionTarget = Vector3.one;
        m_ActionTarget = ShowActionTarget;
        m_BoxCollider = GetComponent<BoxCollider>();
    }

    public bool IsTrigger
    {
        get { return m_IsTrigger; }
        set { m_IsTrigger = value; }
    }

    public bool IsTriggerEnabledForShow
    {
        get { return m_IsTriggerEnabledForShow; }
        set { m_IsTriggerEnabledForShow = value; }
    }
    void OnTriggerEnter(Collider other)
    {
        if (m_IsTriggerEnabledForShow)
        {
            // A pickup with a predecessor only responds after that predecessor's IsTrigger is set.
            if (m_LastThing != null)
            {
                if (other.gameObject.tag == "Player" && m_LastThing.IsTrigger)
                {
                    IsTrigger = true;
                    Hide();
                }
            }
            else
            {
                if (other.gameObject.tag == "Player")
                {
                    IsTrigger = true;
                    Hide();
                }
            }
        }
    }
    void Update()
    {
        if (m_IsStartAction)
        {
            // The lerp factor grows by 2.5 per second and reaches 1 after 0.4 seconds. Showing
            // goes from zero to ShowActionTarget; hiding goes from ShowActionTarget to zero.
            float lerpTime = (m_ActionTime += Time.deltaTime * 2.5f);
            transform.localScale = Vector3.Lerp(m_IsShowing ? ShowActionTarget : Vector3.zero, m_ActionTarget, lerpTime);
            // An animation ends within 0.05 of its target. A finished hide is snapped to zero, a
            // finished show is left where it stopped, and m_IsShowing then flips.
            if (Vector3.Distance(transform.localScale, m_ActionTarget) < 0.05f)
            {
                m_ActionTime = 0f;
                m_IsStartAction = false;
                if (m_IsShowing)
                {
                    transform.localScale = Vector3.zero;
                }
                m_IsShowing = !m_IsShowing;
            }
        }
        m_BoxCollider.enabled = GameController._instance.IsTouchEnabled;
    }
    public void Show(PickupThing lastThing = null)
    {
        if (m_IsShowing == true)
            return;
        m_ActionTarget = ShowActionTarget;
        m_IsStartAction = true;
        m_LastThing = lastThing;
    }

    /// <summary>
    /// The static flag is shared by every pickup, so only one star sound plays at a time. It is
    /// cleared after the clip's length and reset by PlayerController.Start.
    /// </summary>
    public static bool isPlaying = false;

    IEnumerator playEffectAudio()
    {
        if (!isPlaying)
        {
            isPlaying = true;
            AudioClip m_fly = (AudioClip)Resources.Load("Audios/LetterAudios/star_audio");
            AudioSource.PlayClipAtPoint(m_fly, new Vector3(0, 0, -10), 1.0f);
            yield return new WaitForSeconds(m_fly.length);
            isPlaying = false;
        }
        yield return 0;


    }

    public void Hide()
    {
        // Hide is ignored until a show has finished, because m_IsShowing only turns true at that
        // point.
        if (m_IsShowing == false)
            return;
        m_ActionTarget = Vector3.zero;
        m_IsStartAction = true;
        StartCoroutine(playEffectAudio());
    }

}
