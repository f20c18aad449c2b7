/*
 * Runs a level of stroke-by-stroke writing. m_CurrentWriteTimes indexes the parallel lists of
 * paths, tips lines, ready lines and touch lines. Each stroke passes through ShowTips, the tips
 * animation, DrawReadyLine(true), the pickup display, PickupThingsShowOverEvent, tracing, and
 * DrawReadyLine(false). A mouse release after the stroke index has changed starts the next
 * stroke's tips, and a release after the last stroke plays the ending and changes scene. Touch and
 * completion particles follow the pointer throughout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{

    public static GameController _instance = null;
    public List<iTweenPath> m_Paths = null;

    public List<DrawReadyLine> m_ReadyLine = null;
    private bool m_IsGameOver = false;
    public bool IsGameOver
    {
        get { return m_IsGameOver; }
    }
    public List<DrawTipsLine> m_TipsLines = null;
    private bool m_IsTouchEnabled = false;
    public bool IsTouchEnabled
    {
        get { return m_IsTouchEnabled; }
        set { m_IsTouchEnabled = value; }
    }
    public List<DrawTouchLine> m_TouchLines = null;
    public TipsIndex m_TipsIndex = null;
    public SpriteRenderer m_StartPrefab = null;
    public SpriteRenderer m_EndPrefab = null;
    public PlayerController m_Player = null;
    public PickupThingsController m_PickupThingsController = null;
    private bool m_IsChangingScene = false;

    private int m_MaxWriteTimes = 0;
    private int m_LastWriteTimes = 0;
    private int m_CurrentWriteTimes = 0;
    public ParticleSystem m_TouchingParticalPrefab = null;
    public ParticleSystem m_WriteOverParticalPrefab = null;
    private ParticleSystem m_TouchingPartical = null;
    private ParticleSystem m_WriteOverPartical = null;
    private int m_OverParticalTimes = 0;
    private AudioController m_AudioController = null;

    /// <summary>
    /// Other scripts reach this object through _instance, so it is set first. Each list must hold
    /// at least m_Paths.Count entries.
    /// </summary>
    void Awake()
    {

        _instance = this;
        //游戏胜利动效
        _gameOverEffect = GameObject.Find("GameOver_new");
        _gameOverEffect.SetActive(false);

        m_AudioController = this.GetComponent<AudioController>();
        m_IsGameOver = false;
        IsTouchEnabled = false;
        m_IsChangingScene = false;
        m_MaxWriteTimes = m_Paths.Count;
        m_CurrentWriteTimes = 0;
        m_OverParticalTimes = 0;
        m_LastWriteTimes = m_CurrentWriteTimes;
        m_TouchingPartical = Instantiate(m_TouchingParticalPrefab, Vector3.zero, m_TouchingParticalPrefab.transform.localRotation);
        m_WriteOverPartical = Instantiate(m_WriteOverParticalPrefab, Vector3.zero, m_WriteOverParticalPrefab.transform.localRotation);
        StartCoroutine(ShowTips());
    }
    void Update()
    {
        Vector3 touchPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // m_LastWriteTimes lags m_CurrentWriteTimes until the release after a non-final stroke, so
        // this runs once per finished stroke and queues the next one.
        if (Input.GetMouseButtonUp(0) && m_LastWriteTimes != m_CurrentWriteTimes)
        {

            StartCoroutine(ShowTips());
            m_LastWriteTimes = m_CurrentWriteTimes;
            m_OverParticalTimes++;
            m_WriteOverPartical.transform.position = new Vector3(touchPos.x, touchPos.y, 0);
            m_WriteOverPartical.Play();
        }
        if (Input.GetMouseButtonDown(0))
        {
            m_TouchingPartical.Play();
            m_TouchingPartical.transform.position = new Vector3(touchPos.x, touchPos.y, 0);
        }
        else if (Input.GetMouseButton(0))
        {
            m_TouchingPartical.transform.position = new Vector3(touchPos.x, touchPos.y, 0);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            m_TouchingPartical.Stop();
            m_TouchingPartical.transform.position = new Vector3(touchPos.x, touchPos.y, 0);
            // The last stroke sets game over instead of advancing the index, so its completion
            // particle plays here. With three strokes, the first two are counted above and this
            // adds the third.
            if (IsGameOver && m_OverParticalTimes < m_MaxWriteTimes)
            {
                m_OverParticalTimes++;
                m_WriteOverPartical.transform.position = new Vector3(touchPos.x, touchPos.y, 0);
                m_WriteOverPartical.Play();
            }
            // m_IsChangingScene keeps later releases from starting GameOver again.
            if (IsGameOver && m_IsChangingScene == false)
            {
                m_IsChangingScene = true;
                StartCoroutine(GameOver());
            }
        }
    }

    private IEnumerator ShowTips()
    {
        // The player stays hidden between strokes and reappears through PickupThingsShowOverEvent.
        m_Player.Hide();
        // The first stroke, or a level without pickups, has no earlier pickups to hide.
        if (m_CurrentWriteTimes != 0 && m_PickupThingsController != null)
        {
            m_PickupThingsController.Hide();
        }

        yield return new WaitForSeconds(1f);
        m_TipsLines[m_CurrentWriteTimes].gameObject.SetActive(true);
        m_TipsLines[m_CurrentWriteTimes].StartDrawLine(m_Paths[m_CurrentWriteTimes], m_StartPrefab, m_EndPrefab);
    }
    //线条绘制结束
    private void DrawOverEvent()
    {
        // Moves to the next stroke unless this was the last one. The final stroke keeps the index
        // in place, so it stays below m_MaxWriteTimes.
        if (m_CurrentWriteTimes + 1 < m_MaxWriteTimes)
        {
            m_CurrentWriteTimes++;
        }
        else
        {
            m_IsGameOver = true;
        }
    }
    /// <summary>
    /// isStart true comes from the tips animation and starts the stroke. False comes from the touch
    /// line once every node is traced, and finishes the stroke.
    /// </summary>
    public void DrawReadyLine(bool isStart, Vector3 playerStartPos)
    {
        DrawReadyLine line = m_ReadyLine[m_CurrentWriteTimes];
        if (isStart)
        {
            line.DrawStart();
            m_TipsIndex.ShowIndex();
            m_PlayerStartPos = playerStartPos;
            // Without pickups the player is shown at once; otherwise ListOfPickupThing calls
            // PickupThingsShowOverEvent after its items appear.
            if (m_PickupThingsController == null)
            {
                PickupThingsShowOverEvent();
            }
            else
            {
                // m_LastWriteTimes already equals m_CurrentWriteTimes here, because Update sets it
                // just after starting ShowTips, so the pickup group matches the stroke.
                m_PickupThingsController.ShowByIndex(m_LastWriteTimes);
            }
        }
        else
        {
            IsTouchEnabled = false;
            line.DrawEnd();
            DrawOverEvent();
        }
    }
    private Vector3 m_PlayerStartPos;
    /// <summary>
    /// Drops the player in above the stroke's first point, arms tracing for the current stroke and
    /// plays the letter sound, which AudioController plays only once.
    /// </summary>
    public void PickupThingsShowOverEvent()
    {
        m_Player.Show(m_PlayerStartPos);
        m_TouchLines[m_CurrentWriteTimes].Init();

        //播放当前汉字发音
        m_AudioController.PlayerLetterAudio();
    }

    private GameObject _gameOverEffect;

    //游戏结束
    private IEnumerator GameOver()
    {
        Debug.Log("GameOver!!!");

        // Hides the player, waits 2 seconds, shows the victory effect for 5 seconds, then asks
        // ScenesController for the next scene.
        this.m_Player.gameObject.SetActive(false);
        yield return new WaitForSeconds(2f);
        _gameOverEffect.SetActive(true);
        yield return new WaitForSeconds(5f);

        ScenesController.GetInstance().ChangeScene();
    }

}
