/*
 * Runs a word-matching game with seven wolf objects, each carrying one word. A shuffled order of
 * the word indices 0–6 is spoken one word at a time, and the player must touch the wolf whose word
 * matches. Flags set by touches, coroutines and DragonBones completion events decide which
 * per-frame mover Update runs. A correct touch moves the stone figure to the wolf, and after the
 * wolf runs off the next word is spoken. A wrong touch sends the wolf effect at the figure and
 * replays the same word. After seven correct touches GameOver queues "Main_Scene" and loads
 * "Loading".
 */
using DragonBones;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;


public class WolfGame : ILMonoBehaviour
{

    /// <summary>
    /// 灰眉人和灰眉人的动画
    /// </summary>
    GameObject m_stoneHuman;
    /// <summary>
    /// The armature's animations are named by number strings; StoneHumanEvent returns "1" and "2"
    /// to "3" when they complete.
    /// </summary>
    UnityArmatureComponent m_stoneHumanAni;
    bool isMoveStoneHuman;

    /// <summary>
    /// 狼
    /// </summary>
    List<ThirdGameWolf> m_wolfs;
    /// <summary>
    /// Holds wolves touched wrongly since the last correct touch. ReshowWord calls ShowWord on each
    /// and clears the list; a wolf missed twice is listed twice.
    /// </summary>
    List<ThirdGameWolf> m_falseWolfs;

    /// <summary>
    /// 狼出场的特效
    /// </summary>
    GameObject m_wolfEffect;
    UnityArmatureComponent m_wolfEffectAni;
    bool isWolfEffectMove;

    /// <summary>
    ///  狼跑掉
    /// </summary>
    bool isWolfRunOut;
    /// <summary>
    /// Holds the wolf of the current round. Touch stays disabled until RestartCurrentGame
    /// re-enables it, so the coroutines and movers that read this field see the same wolf.
    /// </summary>
    ThirdGameWolf m_touchingWolf;

    /// <summary>
    /// 灰眉人锁定的目标位置
    /// </summary>
    Vector3 m_stoneHumanOrderPos;

    /// <summary>
    /// 灰眉人方向
    /// </summary>
    Vector3 m_delta;

    /// <summary>
    /// 灰眉人的初始位置
    /// </summary>
    Vector3 m_stoneHumanStartPos;

    /// <summary>
    /// 生成随机数的List
    /// </summary>
    List<int> m_randomList;

    /// <summary>
    /// 是否可以触摸
    /// </summary>
    bool isTouchEnabled;

    /// <summary>
    /// 是否需要移动灰眉人
    /// </summary>
    bool isMoveBackStoneHuman;

    /// <summary>
    /// 已打对的次数
    /// </summary>
    int m_trueTimes;


    #region 音频
    /// <summary>
    /// 正确的触摸音频
    /// </summary>
    AudioClip[] m_TouchRightAudioes;
    /// <summary>
    /// Six clips, matching the Random.Range(0, 6) pick in PlayTouchAudio; the right-touch array
    /// holds five, matching Range(0, 5).
    /// </summary>
    AudioClip[] m_TouchFaultAudioes;
    AudioClip[] m_WordsAudio;

    /// <summary>
    /// Separate sources let touch, figure, wolf and word sounds overlap; the touch sounds and the
    /// spoken words share the scene source, so each cuts off the other.
    /// </summary>
    AudioSource m_SceneAudioPlayer;
    AudioSource m_HumanAudioPlayer;
    AudioSource m_WolfAudioPlayer;
    AudioSource m_WordAudioPlayer;

    /// <summary>
    /// 单词的音频
    /// </summary>
    AudioClip word0;
    AudioClip word1;
    AudioClip word2;
    AudioClip word3;
    AudioClip word4;
    AudioClip word5;
    AudioClip word6;

    /// <summary>
    /// 触摸正确的音频
    /// </summary>
    public AudioClip touch_right1;
    /// <summary>
    /// These public clips, like the others, are reassigned in InitAudioes from GetObjectParam, so
    /// values set on the component are replaced at Start.
    /// </summary>
    public AudioClip touch_right2;
    public AudioClip touch_right3;
    public AudioClip touch_right4;
    public AudioClip touch_right5;

    /// <summary>
    /// 触摸错误的音频
    /// </summary>
    public AudioClip touch_fault1;
    public AudioClip touch_fault2;
    public AudioClip touch_fault3;
    public AudioClip touch_fault4;
    public AudioClip touch_fault5;
    public AudioClip touch_fault6;

    /// <summary>
    /// 文本音频
    /// </summary>
    public AudioClip lanbetro_start;
    public AudioClip lanbetro_end;

    /// <summary>
    /// 狼的吹吹气的声音
    /// </summary>
    public AudioClip wolf2;

    /// <summary>
    /// 狼把之前的翻过来的单词重新隐藏的音频
    /// </summary>
    public AudioClip wolf5;

    /// <summary>
    /// 灰眉人出拳正确的音频
    /// </summary>
    public AudioClip humanRight;

    /// <summary>
    /// 灰眉人把单词变成雪的声音
    /// </summary>
    public AudioClip human1;

    /// <summary>
    /// 灰眉人出拳的音频
    /// </summary>
    public AudioClip human2;

    /// <summary>
    /// 灰眉人GameOver时的剧情音频
    /// </summary>
    public AudioClip human4;
    public AudioClip wordHide;
    #endregion
    /// <summary>
    /// _gameOver is found before it is hidden, because Find cannot reach inactive objects.
    /// RandomList runs twice: m_randomList sets the spoken order, and FindWolfs takes its own
    /// shuffle to assign words to wolves, so the two orders are independent. InitAudioes fills the
    /// clip arrays that InitStartGame reads.
    /// </summary>
    void Start()
    {
        _gameOver = GameObject.Find("GameOver_new_1");
        _gameOver.SetActive(false);
        m_stoneHuman = GameObject.Find("StoneHuman");
        m_stoneHumanStartPos = m_stoneHuman.transform.position;
        m_stoneHumanAni = m_stoneHuman.GetComponent<UnityArmatureComponent>();
        m_stoneHumanAni.animation.Play("3");
        m_stoneHumanAni.AddEventListener(EventObject.COMPLETE, StoneHumanEvent);
        isMoveStoneHuman = false;

        m_randomList = RandomList();
        m_falseWolfs = new List<ThirdGameWolf>();
        FindWolfs();

        m_wolfEffect = GameObject.Find("WolfEffect");
        m_wolfEffectAni = m_wolfEffect.GetComponent<UnityArmatureComponent>();
        m_wolfEffectAni.animation.Play("6");
        m_wolfEffectAni.AddEventListener(EventObject.COMPLETE, WolfEvent);
        isWolfEffectMove = false;

        isWolfRunOut = false;
        isTouchEnabled = false;
        isMoveBackStoneHuman = false;
        m_trueTimes = 0;

        InitAudioes();
        StartCoroutine(InitStartGame());
    }

    void Update()
    {
        if (isMoveStoneHuman)
        {
            MoveStoneHuman();
        }

        if (isWolfEffectMove)
        {
            MoveWolfEffect();
        }

        if (isWolfRunOut)
        {
            MoveWolfOut();
        }

        if (isTouchEnabled)
        {
            // The first wolf whose TargetObj is the hit object is used. The touch is correct when
            // its WordIndex equals the word currently spoken, m_randomList[m_trueTimes]. Touch is
            // disabled before either outcome, so only one touch counts per round.
            if (Input.GetMouseButtonDown(0))
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit))
                {
                    for (int i = 0; i < m_wolfs.Count; i++)
                    {
                        if (m_wolfs[i].TargetObj == hit.collider.gameObject)
                        {
                            isTouchEnabled = false;
                            m_touchingWolf = m_wolfs[i];
                            //touch correct
                            if (m_touchingWolf.WordIndex == m_randomList[m_trueTimes])
                            {
                                PlayTouchAudio(true);
                                PlayCustomAudio(m_HumanAudioPlayer, humanRight, false);
                                TouchTrue();
                            }
                            else
                            {
                                // Recorded so its word can be shown again after the next correct
                                // touch.
                                m_falseWolfs.Add(m_touchingWolf);
                                PlayTouchAudio(false);
                                PlayCustomAudio(m_WordAudioPlayer, wordHide, false);
                                PlayCustomAudio(m_WolfAudioPlayer, wolf2, false);
                                TouchFalse();
                            }
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 刚开始根随机数随机出来的单词念一遍
    /// </summary>
    /// <returns></returns>
    IEnumerator InitStartGame()
    {
        // With a 3 s intro clip, the first word starts at 1 + 3 + 1 = 5 s and touch is enabled at
        // 5.5 s.
        yield return new WaitForSeconds(1f);
        PlayCustomAudio(m_SceneAudioPlayer, lanbetro_start, false);
        yield return new WaitForSeconds( lanbetro_start.length + 1f);
        PlayCustomAudio(m_SceneAudioPlayer, m_WordsAudio[m_randomList[m_trueTimes]], false);
        yield return new WaitForSeconds(0.5f);
        isTouchEnabled = true;
    }

    void TouchTrue()
    {
        // The figure takes the wolf's sorting order and target point. m_delta is a unit direction
        // computed once, and MoveStoneHuman moves along it until the figure arrives.
        m_touchingWolf.HideWord();

        m_stoneHumanAni.sortingOrder = m_touchingWolf.StoneHumanOrder;
        m_stoneHumanOrderPos = m_touchingWolf.StoneHumanPos;
        m_stoneHumanAni.animation.Play("5");

        m_delta = (m_touchingWolf.StoneHumanPos - m_stoneHuman.transform.position).normalized;
        isMoveStoneHuman = true;
    }

    void TouchFalse()
    {
        m_touchingWolf.TouchFalse();
        StartCoroutine(MyTouchEvent(false));
    }

    void MoveStoneHuman()
    {
        // Speed is 6 units per second. m_delta is shared with MoveWolfEffect; the two never run
        // together, because touch stays disabled until a round ends.
        // A step never passes the target, so a long frame cannot carry the figure beyond it.
        m_stoneHuman.transform.Translate(m_delta * Mathf.Min(Time.deltaTime * 6, Vector3.Distance(m_stoneHuman.transform.position, m_stoneHumanOrderPos)));

        // Because each step stops at the remaining distance, the figure does reach the 0.1
        // threshold. On the forward trip it punches, and 0.5 s later the wolf's TouchTrue runs. On
        // the return trip it goes back to idle "3" with sorting order 1.
        if (Vector3.Distance(m_stoneHuman.transform.position, m_stoneHumanOrderPos) <= 0.1f)
        {
            isMoveStoneHuman = false;

            if (!isMoveBackStoneHuman)
            {
                PlayCustomAudio(m_HumanAudioPlayer, human2, false);
                m_stoneHumanAni.animation.Play("2");
                StartCoroutine(MyTouchEvent(true));
            }
            else
            {
                isMoveBackStoneHuman = false;
                m_stoneHumanAni.animation.Play("3");
                m_stoneHumanAni.sortingOrder = 1;
            }
        }
    }

    void FindWolfs()
    {
        m_wolfs = new List<ThirdGameWolf>();
        List<int> randomList = RandomList();
        GameObject wolfs = GameObject.Find("Wolfs");
        // Expects children "WolfWithWord0" to "WolfWithWord6" under "Wolfs", each with "Wolf" and
        // "Word" children; a missing child makes the .gameObject access throw. The wolf armatures
        // share WolfEvent with the wolf effect armature.
        for (int i = 0; i < 7; i++)
        {
            string wolfTargetName = "WolfWithWord" + i;
            GameObject wolfTarget = wolfs.transform.Find(wolfTargetName).gameObject;
            GameObject wolf = wolfTarget.transform.Find("Wolf").gameObject;
            GameObject word = wolfTarget.transform.Find("Word").gameObject;


            UnityArmatureComponent wordAni = word.GetComponent<UnityArmatureComponent>();
            wordAni.AddEventListener(EventObject.COMPLETE, WordEvent);
            UnityArmatureComponent wolfAni = wolf.GetComponent<UnityArmatureComponent>();
            wolfAni.AddEventListener(EventObject.COMPLETE, WolfEvent);

            ThirdGameWolf tgw = new ThirdGameWolf(wolfTarget, wolf, wordAni, randomList[i]);
            m_wolfs.Add(tgw);
        }

    }

    void MoveWolfEffect()
    {
        // Moves at 7 units per second along the direction set in MyTouchEvent, capped at the
        // remaining distance. Within 0.5 units the figure plays "1", and when "1" completes,
        // StoneHumanEvent restarts the same word.
        m_wolfEffect.transform.Translate(m_delta * Mathf.Min(Time.deltaTime * 7, Vector3.Distance(m_stoneHuman.transform.position, m_wolfEffect.transform.position)));

        if (Vector3.Distance(m_stoneHuman.transform.position, m_wolfEffect.transform.position) <= 0.5f)
        {
            m_wolfEffectAni.animation.Play("7");
            PlayCustomAudio(m_HumanAudioPlayer, human1, false);
            m_stoneHumanAni.animation.Play("1");
            isWolfEffectMove = false;
        }
    }

    void MoveWolfOut()
    {
        // Translate uses the wolf's local axes at 3 units per second; starting at x 2, the wolf
        // passes x 8 after about 2 s, which ends the correct round.
        m_touchingWolf.TargetObj.transform.Translate(Vector3.right * Time.deltaTime * 3);
        if (m_touchingWolf.TargetObj.transform.position.x > 8)
        {
            isWolfRunOut = false;
            StartCoroutine(RestartCurrentGame(true));
        }
    }

    void StoneHumanEvent(string type, EventObject eventObject)
    {
        if (type == EventObject.COMPLETE)
        {
            // Completion of "1" ends a wrong-touch round: the figure goes back to idle and the
            // current word is replayed without advancing.
            if (eventObject.animationState.name == "1")
            {
                eventObject.armature.animation.Play("3");
                StartCoroutine(RestartCurrentGame(false));

            }
            else if (eventObject.animationState.name == "2")
            {
                eventObject.armature.animation.Play("3");
            }
        }
    }

    void WolfEvent(string type, EventObject eventObject)
    {
        if (type == EventObject.COMPLETE)
        {
            // "2" and "5" return to "1". "3" starts the run-off of the current wolf and sends the
            // figure back. Resetting m_stoneHumanOrderPos to the start position retargets
            // MoveStoneHuman, and isMoveBackStoneHuman selects its return branch.
            string aniName = eventObject.animationState.name;
            switch (aniName)
            {
                case "2":
                    eventObject.armature.animation.Play("1");
                    break;
                //吹完气之后开始跑
                case "3":
                    eventObject.armature.animation.Play("4");
                    isWolfRunOut = true;

                    m_stoneHumanOrderPos = m_stoneHumanStartPos;
                    m_delta = (m_stoneHumanStartPos - m_stoneHuman.transform.position).normalized;
                    m_stoneHumanAni.animation.Play("6");
                    isMoveBackStoneHuman = true;
                    isMoveStoneHuman = true;
                    break;
                case "5":
                    eventObject.armature.animation.Play("1");
                    break;
                default:
                    break;
            }
        }
    }

    //当触摸的wordObject Play完成后，该wordObject恢复Play的动作
    void WordEvent(string type, EventObject eventObject)
    {
        if (type == EventObject.COMPLETE)
        {
            // Word animation names must parse as integers, or int.Parse throws. Names that are
            // multiples of 3 continue with the name minus 2, for example "3" → "1" and "6" → "4";
            // other names are left to end.
            int aniIndex = int.Parse(eventObject.animationState.name);
            if (aniIndex % 3 == 0)
            {
                eventObject.armature.animation.Play((aniIndex - 2).ToString());
            }
        }

    }

    /// <summary>
    /// 产生随机数的列表
    /// </summary>
    /// <returns></returns>
    List<int> RandomList()
    {
        // Each position is swapped with one picked from all seven (Range(0, 7) yields 0–6). Swaps
        // only reorder, so the result is a permutation of 0–6. Example: i = 0, index = 4 turns the
        // array into {4,1,2,3,0,5,6}.
        List<int> randList = new List<int>();

        int[] temp = new int[] { 0, 1, 2, 3, 4, 5, 6 };

        for (int i = 0; i < temp.Length; i++)
        {
            int index = UnityEngine.Random.Range(0, 7);
            int t = temp[index];
            temp[index] = temp[i];
            temp[i] = t;
        }

        for (int i = 0; i < temp.Length; i++)
        {
            randList.Add(temp[i]);
        }
        return randList;
    }

    /// <summary>
    /// 触摸后执行的事情
    /// </summary>
    /// <param name="isTouchTrue"></param>
    /// <returns></returns>
    IEnumerator MyTouchEvent(bool isTouchTrue)
    {
        if (isTouchTrue)
        {
            yield return new WaitForSeconds(0.5f);
            m_touchingWolf.TouchTrue();
        }
        else
        {
            yield return new WaitForSeconds(0.5f);
            // The effect starts at the touched wolf's EffectPos and uses the sorting order the
            // figure would take there; m_delta now points from the effect toward the figure.
            m_wolfEffect.transform.position = m_touchingWolf.EffectPos;
            m_wolfEffectAni.animation.Play("6");
            m_wolfEffectAni.sortingOrder = m_touchingWolf.StoneHumanOrder;
            m_delta = (m_stoneHuman.transform.position - m_wolfEffect.transform.position).normalized;
            isWolfEffectMove = true;
        }

    }

    IEnumerator RestartCurrentGame(bool isTouchTrue)
    {
        // After a correct round, missed words are reshown and m_trueTimes advances. Because it is
        // checked against 7 before indexing, m_randomList and m_WordsAudio are read only at 0–6.
        // At 7 every word is done, and GameOver runs instead of re-enabling touch.
        if (isTouchTrue)
        {
            ReshowWord();

            yield return new WaitForSeconds(0.5f);
            m_trueTimes++;
            if (m_trueTimes < 7)
            {
                print(m_randomList[m_trueTimes]);
                PlayCustomAudio(m_SceneAudioPlayer, m_WordsAudio[m_randomList[m_trueTimes]], false);
                yield return new WaitForSeconds(0.5f);
                isTouchEnabled = true;
            }
            else
            {
                print("GameOver");
                StartCoroutine(GameOver());
            }
        }
        else
        {
            // After a wrong round, m_trueTimes is unchanged, so the same word is spoken again.
            PlayCustomAudio(m_SceneAudioPlayer, m_WordsAudio[m_randomList[m_trueTimes]], false);
            yield return new WaitForSeconds(0.5f);
            isTouchEnabled = true;

        }
    }

    /// <summary>
    /// 触摸准确后，重新展示单词
    /// </summary>
    void ReshowWord()
    {
        // With no misses, the wolf5 sound is skipped.
        if (m_falseWolfs.Count == 0)
        {
            return;
        }

        PlayCustomAudio(m_WolfAudioPlayer, wolf5, false);
        for (int i = 0; i < m_falseWolfs.Count; i++)
        {
            m_falseWolfs[i].ShowWord();
        }
        m_falseWolfs.Clear();
    }

    IEnumerator GameOver()
    {
        // The figure's "4" animation, human4 and lanbetro_end start together. The overlay appears
        // after the end clip's length plus 1 s, and the scene changes 4 s later.
        yield return new WaitForSeconds(0.5f);
        PlayCustomAudio(m_HumanAudioPlayer, human4, false);
        m_stoneHumanAni.animation.Play("4");
        PlayCustomAudio(m_SceneAudioPlayer, lanbetro_end, false);
        yield return new WaitForSeconds(lanbetro_end.length + 1);
        _gameOver.SetActive(true);
        Messenger.Broadcast("finishGames");
        yield return new WaitForSeconds(4);
        CommonData.curGameName = "Main_Scene";
        SceneManager.LoadScene("Loading");
    }

    void PlayTouchAudio(bool isTouchTrue)
    {
        int i;
        AudioClip clip;
        if (isTouchTrue)
        {
            i = UnityEngine.Random.Range(0, 5);
            clip = m_TouchRightAudioes[i];
        }
        else
        {
            i = UnityEngine.Random.Range(0, 6);
            clip = m_TouchFaultAudioes[i];
        }

        PlayCustomAudio(m_SceneAudioPlayer, clip, false);
    }

    void PlayCustomAudio(AudioSource player, AudioClip clip, bool isLoop = false)
    {
        // Assigning a clip and calling Play replaces whatever the source was playing.
        player.clip = clip;
        player.loop = isLoop;
        player.Play();
    }

    void InitAudioes()
    {
        m_SceneAudioPlayer = transform.Find("Scene_AudioPlayer").GetComponent<AudioSource>();
        m_HumanAudioPlayer = transform.Find("HumanAudioPlayer").GetComponent<AudioSource>();
        m_WolfAudioPlayer = transform.Find("WolfAudioPlayer").GetComponent<AudioSource>();
        m_WordAudioPlayer = transform.Find("WordAudioPlayer").GetComponent<AudioSource>();

        word0 = GetObjectParam<AudioClip>("word0");
        word1 = GetObjectParam<AudioClip>("word1");
        word2 = GetObjectParam<AudioClip>("word2");
        word3 = GetObjectParam<AudioClip>("word3");
        word4 = GetObjectParam<AudioClip>("word4");
        word5 = GetObjectParam<AudioClip>("word5");
        word6 = GetObjectParam<AudioClip>("word6");
        // Array positions match the word indices 0–6 used by m_randomList, so a shuffled value
        // selects its own clip.
        m_WordsAudio = new AudioClip[] { word0, word1, word2, word3, word4, word5, word6 };

        touch_right1 = GetObjectParam<AudioClip>("touch_right1");
        touch_right2 = GetObjectParam<AudioClip>("touch_right2");
        touch_right3 = GetObjectParam<AudioClip>("touch_right3");
        touch_right4 = GetObjectParam<AudioClip>("touch_right4");
        touch_right5 = GetObjectParam<AudioClip>("touch_right5");
        m_TouchRightAudioes = new AudioClip[] { touch_right1, touch_right2, touch_right3, touch_right4,touch_right5 };

        touch_fault1 = GetObjectParam<AudioClip>("touch_fault1");
        touch_fault2 = GetObjectParam<AudioClip>("touch_fault2");
        touch_fault3 = GetObjectParam<AudioClip>("touch_fault3");
        touch_fault4 = GetObjectParam<AudioClip>("touch_fault4");
        touch_fault5 = GetObjectParam<AudioClip>("touch_fault5");
        touch_fault6 = GetObjectParam<AudioClip>("touch_fault6");
        m_TouchFaultAudioes = new AudioClip[] { touch_fault1, touch_fault2, touch_fault3, touch_fault4, touch_fault5, touch_fault6 };

        lanbetro_start = GetObjectParam<AudioClip>("lanbetro_start");
        lanbetro_end = GetObjectParam<AudioClip>("lanbetro_end");

        wolf2 = GetObjectParam<AudioClip>("wolf2");
        wolf5 = GetObjectParam<AudioClip>("wolf5");

        human1 = GetObjectParam<AudioClip>("human1");
        human2 = GetObjectParam<AudioClip>("human2");
        human4 = GetObjectParam<AudioClip>("human4");

        humanRight = GetObjectParam<AudioClip>("humanRight");
        wordHide = GetObjectParam<AudioClip>("wordHide");
    }



    /// <summary>
    /// Found and hidden in Start, shown by GameOver.
    /// </summary>
    private GameObject _gameOver;
}
