/*
 * Drives the draggable DragonBones character that is moved along each stroke. Show drops it from 3
 * units above its start point. Once it lands, pressing on it turns on
 * GameController.IsTouchEnabled and it follows the pointer. Releasing turns touch off and glides
 * it back to the start point unless the game is over. With m_IsDirection set it plays up, down,
 * left or right animations matching its motion; Hide shrinks it and stops input until the next
 * Show.
 */
using UnityEngine;
using DragonBones;

public class PlayerController : MonoBehaviour
{
    public bool m_IsDirection = false;
    public string m_UpAnimationName = null;
    public string m_DownAnimationName = null;
    public string m_LeftAnimationName = null;
    public string m_RightAnimationName = null;
    public string m_NormalAnimationName = null;


    private bool m_IsChangeDirection = false;
    private bool m_IsStartAction = false;
    private bool m_IsStartGame = false;
    private bool m_IsShowPlayer = false;
    private DragonBones.UnityArmatureComponent m_DBAnimation = null;
    private BoxCollider m_BoxCollider = null;
    private Vector3 m_FirstPos = Vector3.zero;
    private Vector3 m_StartPos;
    private Vector3 m_GoPos;
    private Vector3 m_TargetPos;
    private float m_ActionTime = 0f;
    private Direction m_Direction;
    void Start()
    {
        // The static sound gate on PickupThing keeps its value across scene loads, so it is
        // cleared here.
        PickupThing.isPlaying = false;
        m_DBAnimation = GetComponent<UnityArmatureComponent>();
        m_BoxCollider = GetComponent<BoxCollider>();
        m_FirstPos = Vector3.zero;
        m_IsChangeDirection = false;
        m_IsStartGame = false;
        m_IsStartAction = false;
        m_IsShowPlayer = false;
        m_ActionTime = 0f;
        if (!m_IsDirection)
        {
            if (m_NormalAnimationName == string.Empty)
            {
                Debug.Log("Animation Name is Null");
                return;
            }
            m_DBAnimation.animation.Play(m_NormalAnimationName);
        }
        else
        {
            if (m_DownAnimationName == string.Empty)
            {
                Debug.Log("Animation Name is Null");
                return;
            }
            m_DBAnimation.animation.Play(m_DownAnimationName);
        }
    }
    void Update()
    {
        if (m_IsShowPlayer)
        {
            // Falls at 7 units per second, so the 3-unit drop from Show takes about 0.43 seconds.
            // The y check stops the fall even if a frame overshoots.
            transform.Translate(Vector3.down * Time.deltaTime * 7f);
            if (Vector3.Distance(transform.position, m_StartPos) < 0.05f || transform.position.y <= m_StartPos.y)
            {
                transform.position = m_StartPos;
                m_IsStartGame = true;
                m_IsShowPlayer = false;
            }
        }
        if (m_IsStartAction)
        {
            float lerpTime;
            // Returns shorter than 2 units but over 0.2 use a doubled lerp rate and finish in 0.5
            // seconds; others take 1 second.
            if (Vector3.Distance(m_GoPos, m_StartPos) < 2f && Vector3.Distance(m_GoPos, m_StartPos) > 0.2f)
            {
                lerpTime = (m_ActionTime += Time.deltaTime * 2f);
                transform.position = Vector3.Lerp(m_GoPos, m_StartPos, lerpTime);
            }
            else
            {
                lerpTime = (m_ActionTime += Time.deltaTime);
                transform.position = Vector3.Lerp(m_GoPos, m_StartPos, lerpTime);
            }
            // The collider, disabled on release, comes back only after the return, so the
            // character cannot be grabbed mid-glide.
            if (Vector3.Distance(transform.position, m_StartPos) < 0.05f)
            {
                m_BoxCollider.enabled = true;
                m_ActionTime = 0;
                transform.position = m_StartPos;
                m_IsStartAction = false;
                m_DBAnimation.animation.Play(m_DownAnimationName);
            }
        }
        // Input is read only after the drop-in has landed and while no return glide is running.
        if (m_IsStartGame == true && m_IsStartAction == false)
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // Only a press that hits a collider tagged Player starts a drag. That press is
                // also what lets DrawTouchLine and the pickups react.
                if (hit.collider.gameObject.tag == "Player" && Input.GetMouseButtonDown(0))
                {
                    GameController._instance.IsTouchEnabled = true;
                    m_IsChangeDirection = true;
                }
            }
            if (Input.GetMouseButtonUp(0))
            {
                m_IsChangeDirection = false;
                GameController._instance.IsTouchEnabled = false;
                if (!GameController._instance.IsGameOver)
                {
                    m_BoxCollider.enabled = false;
                    m_GoPos = transform.position;
                    m_IsStartAction = true;
                    // Within 0.2 of the start the facing is left as it is; otherwise the character
                    // turns toward the start point, measured from its last drag position.
                    if (Vector3.Distance(m_GoPos, m_StartPos) > 0.2f)
                    {
                        SetDirection(m_StartPos);
                    }
                }
                else
                {
                    m_IsStartAction = false;
                }
            }
            if (m_IsChangeDirection)
            {
                Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
                Vector3 playerPos = new Vector3(touchPos.x, touchPos.y, 0);
                if (m_IsDirection)
                {
                    // If any directional name is empty, Update returns here and the character does
                    // not follow the pointer that frame.
                    if (m_UpAnimationName == string.Empty || m_DownAnimationName == string.Empty || m_LeftAnimationName == string.Empty || m_RightAnimationName == string.Empty)
                    {
                        Debug.Log("Animation Name is null");
                        return;
                    }
                    SetDirection(playerPos);
                }
                transform.position = playerPos;
                // m_FirstPos holds this frame's position, so the next SetDirection compares
                // against it.
                m_FirstPos = playerPos;
            }
        }
    }

    /// <summary>
    /// Picks the dominant axis of movement from m_FirstPos, with a 0.01 margin. Moving from (0,0)
    /// to (0.5,0.2) gives 0.5 minus 0.2, which is 0.3, and plays Right; near-diagonal moves keep
    /// the current animation. An animation is restarted only when it differs from the last one
    /// played.
    /// </summary>
    private void SetDirection(Vector3 touchPos)
    {
        float xDistance = touchPos.x - m_FirstPos.x;
        float yDistance = touchPos.y - m_FirstPos.y;
        if (Mathf.Abs(xDistance) - Mathf.Abs(yDistance) > 0.01f)
        {
            if (xDistance > 0)
            {
                m_Direction = Direction.Right;
                if (m_DBAnimation.animation.lastAnimationName != m_RightAnimationName)
                {
                    m_DBAnimation.animation.Play(m_RightAnimationName);
                }
            }
            else
            {
                m_Direction = Direction.Left;
                if (m_DBAnimation.animation.lastAnimationName != m_LeftAnimationName)
                {
                    m_DBAnimation.animation.Play(m_LeftAnimationName);
                }
            }
        }
        else if (Mathf.Abs(yDistance) - Mathf.Abs(xDistance) > 0.01f)
        {
            if (yDistance > 0)
            {
                m_Direction = Direction.Up;
                if (m_DBAnimation.animation.lastAnimationName != m_UpAnimationName)
                {
                    m_DBAnimation.animation.Play(m_UpAnimationName);
                }
            }
            else
            {
                m_Direction = Direction.Down;
                if (m_DBAnimation.animation.lastAnimationName != m_DownAnimationName)
                {
                    m_DBAnimation.animation.Play(m_DownAnimationName);
                }
            }
        }
    }

    public void Show(Vector3 startPos)
    {
        m_StartPos = startPos;
        // Starts 3 units above the start point and lets Update drop it; z is forced to 0.
        transform.position = new Vector3(startPos.x, startPos.y + 3f, 0);
        transform.localScale = Vector3.one;
        m_IsShowPlayer = true;
        m_DBAnimation.animation.Play(m_DownAnimationName);
    }

    public void Hide()
    {
        // Hidden by scale rather than deactivation, so Update keeps running.
        transform.localScale = Vector3.zero;
        m_IsStartGame = false;
        m_IsChangeDirection = false;
    }
}
