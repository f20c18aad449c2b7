/*
 * Runs an eight-round tap game: each round plays one of eight word clips, and the player taps the
 * tree apple whose type matches it. Start builds two permutations of 1-8. One assigns a type to
 * each tree apple, and the other fixes the order in which types are asked for. A tap disables
 * input and plays a touch animation; when that animation completes, Update moves the apple along a
 * flight path to the basket on a right tap, or a drop path on a wrong one. When the path ends, a
 * right tap lights that round's basket slot and re-shows earlier wrong apples. ResetNextGame then
 * asks the next word, or after eight right taps runs GameOver, which loads another scene.
 */
using DragonBones;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class AppleGame : ILMonoBehaviour
{
    //唐三藏动画
    private UnityArmatureComponent lanbetro;
    //树上的苹果列表
    private Apple[] apples_tree;
    //篮子里的苹果列表
    private GameObject[] apples_lan;
    //播放语音音频
    private AudioSource audioPlayer;
    //苹果音频
    private AudioSource appleAudio;

    //里面的苹果
    private GameObject appleLan;

    /// <summary>
    /// Apples tapped wrongly since the last right tap; ReshowFaultApples restores them and empties
    /// the list.
    /// </summary>
    private List<Apple> falseApple;

    //声母ba的语音
    public AudioClip audio_ba;
    //声母bo的语音
    public AudioClip audio_bo;
    //声母fa的语音
    public AudioClip audio_fa;
    //声母fu的语音
    public AudioClip audio_fu;
    //声母ma的语音
    public AudioClip audio_ma;
    //声母mo的语音
    public AudioClip audio_mo;
    //声母pa的语音
    public AudioClip audio_pa;
    //声母pi的语音
    public AudioClip audio_pi;
    /// <summary>
    /// Indexed by type - 1, so type 1 plays audio_ba and type 8 plays audio_pi.
    /// </summary>
    private AudioClip[] word_audioes;
    //唐三藏开始的语音
    public AudioClip lanbetro_start;
    //唐三藏结束的语音
    public AudioClip lanbetro_end;
    //唐三藏语音列表-正确
    private AudioClip[] touch_right_audioes;
    //唐三藏语音
    public AudioClip touch_right1;
    public AudioClip touch_right2;
    public AudioClip touch_right3;
    public AudioClip touch_right4;
    public AudioClip touch_right5;
    //唐三藏语音列表-错误
    private AudioClip[] touch_fault_audioes;
    //唐三藏语音
    public AudioClip touchFault1;
    public AudioClip touchFault2;
    public AudioClip touchFault3;
    public AudioClip touchFault4;
    public AudioClip touchFault5;
    public AudioClip touchFault6;
    //点击苹果的语音
    public AudioClip touchAudio;
    //随机苹果的语音
    public AudioClip appleShowAudio;
    //苹果落下的语音
    public AudioClip appleAudioDown;
    //苹果落进框里的语音
    public AudioClip appleAudioInLan;

    //音频随机列表
    private int[] audio_RandomList;
    //苹果随机列表
    private int[] apple_RandomList;

    /// <summary>
    /// Points the moving apple follows; filled by the tap event before its touch animation
    /// completes.
    /// </summary>
    private List<Vector3> appleAction_List;

    //可否点击
    private bool isTouchEnabled;
    //苹果动画是否开始
    private bool isStartAppleAction;
    //是否选择的正确的苹果
    private bool isTouchTrue;
    /// <summary>
    /// Set by a wrong tap and cleared only after the next right tap, where it adds a 1.2 s pause.
    /// </summary>
    private bool isHadTouchFault;

    //苹果动画列表角标
    private int appleAction_i;
    //动画速度
    private int speed;
    /// <summary>
    /// Round counter from 0 to 8; it picks the asked type from audio_RandomList and the basket slot
    /// to show.
    /// </summary>
    private int needIndex;

    //做的那个苹果
    private GameObject actionApple;

    private GameObject _gameOver;

    void Start()
    {
        // GameObject.Find only returns active objects, so the game-over object is looked up before
        // it is hidden.
        _gameOver = GameObject.Find("GameOver_new_1");
        _gameOver.SetActive(false);

        lanbetro = GameObject.Find("lanbetro").GetComponent<UnityArmatureComponent>();
        apples_tree = GetAllApplesFromTree();
        apples_lan = GetAllApplesFromLan();

        audioPlayer = transform.Find("audioPlayer").GetComponent<AudioSource>();
        appleAudio = transform.Find("appleAudio").GetComponent<AudioSource>();

        appleLan = GameObject.Find("lan").gameObject;

        // The public clip fields are reassigned here from GetObjectParam, replacing any earlier
        // value.
        audio_ba = GetObjectParam<AudioClip>("audio_ba");
        audio_bo = GetObjectParam<AudioClip>("audio_bo");
        audio_fa = GetObjectParam<AudioClip>("audio_fa");
        audio_fu = GetObjectParam<AudioClip>("audio_fu");
        audio_ma = GetObjectParam<AudioClip>("audio_ma");
        audio_mo = GetObjectParam<AudioClip>("audio_mo");
        audio_pa = GetObjectParam<AudioClip>("audio_pa");
        audio_pi = GetObjectParam<AudioClip>("audio_pi");

        word_audioes = new AudioClip[] { audio_ba, audio_bo, audio_fa, audio_fu, audio_ma, audio_mo, audio_pa, audio_pi };

        lanbetro_start = GetObjectParam<AudioClip>("lanbetro_start");
        lanbetro_end = GetObjectParam<AudioClip>("lanbetro_end");

        touch_right1 = GetObjectParam<AudioClip>("touch_right1");
        touch_right2 = GetObjectParam<AudioClip>("touch_right2");
        touch_right3 = GetObjectParam<AudioClip>("touch_right3");
        touch_right4 = GetObjectParam<AudioClip>("touch_right4");
        touch_right5 = GetObjectParam<AudioClip>("touch_right5");

        touch_right_audioes = new AudioClip[] { touch_right1, touch_right2, touch_right3, touch_right4, touch_right5 };

        touchFault1 = GetObjectParam<AudioClip>("touch_fault1");
        touchFault2 = GetObjectParam<AudioClip>("touch_fault2");
        touchFault3 = GetObjectParam<AudioClip>("touch_fault3");
        touchFault4 = GetObjectParam<AudioClip>("touch_fault4");
        touchFault5 = GetObjectParam<AudioClip>("touch_fault5");
        touchFault6 = GetObjectParam<AudioClip>("touch_fault6");

        touch_fault_audioes = new AudioClip[] { touchFault1, touchFault2, touchFault3, touchFault4, touchFault5, touchFault6 };

        touchAudio = GetObjectParam<AudioClip>("touchAudio");
        appleShowAudio = GetObjectParam<AudioClip>("appleShowAudio");
        appleAudioDown = GetObjectParam<AudioClip>("appleAudioDown");
        appleAudioInLan = GetObjectParam<AudioClip>("appleAudioInLan");

        // Two independent permutations: apple_RandomList gives tree apple i its type, and
        // audio_RandomList gives the type asked for in each round.
        audio_RandomList = RandomList();
        apple_RandomList = RandomList();

        falseApple = new List<Apple>();

        isTouchEnabled = false;
        isStartAppleAction = false;
        isTouchTrue = false;
        isHadTouchFault = false;

        appleAction_i = 0;
        speed = 2;
        needIndex = 0;

        // Types must be assigned before touches are enabled, because Update compares them with the
        // asked type.
        InitAppleShowAnimation();
        StartCoroutine(InitGameStart());
    }

    void Update()
    {
        // isTouchEnabled is cleared on the first apple hit, so one tap per round is handled until
        // ResetNextGame enables touches again.
        if (isTouchEnabled && Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;
            if (Physics.Raycast(ray, out hitInfo))
            {
                for (int i = 0; i < apples_tree.Length; i++)
                {
                    //获取点击的苹果对象
                    if (hitInfo.collider.gameObject == apples_tree[i].AppleAnimation.gameObject)
                    {
                        isTouchEnabled = false;
                        //播放点击苹果的音效
                        PlayCustomAudio(appleAudio, touchAudio);

                        // Example: in round 0 with audio_RandomList[0] = 3, the tap is right only
                        // on the tree apple whose AppleType is 3.
                        isTouchTrue = audio_RandomList[needIndex] == apples_tree[i].AppleType;
                        if (isTouchTrue)
                        {
                            //点击到正确的苹果
                            TouchTrueAppleEvent(apples_tree[i]);
                        }
                        else
                        {
                            //点击到错误的苹果
                            TouchFaultAppleEvent(apples_tree[i]);
                            isHadTouchFault = true;
                        }
                        break;
                    }
                }
            }
        }
        // AppleAnimationEvent sets isStartAppleAction when the touch animation completes, so the
        // apple starts moving only after that.
        if (isStartAppleAction)
        {
            // Advances two points per frame: with 100 points it uses indices 2, 4 and so on up to
            // 98, and the move ends on the frame that reaches 98 (Count - speed), after about 49
            // frames.
            appleAction_i += speed;
            actionApple.transform.position = appleAction_List[appleAction_i];
            if (appleAction_i >= appleAction_List.Count - speed)
            {
                appleAction_i = 0;
                isStartAppleAction = false;

                //苹果进7彩色的放淡入淡出动画
                actionApple.GetComponent<UnityArmatureComponent>().animation.Play("34", -1);

                if (isTouchTrue)
                {
                    //苹果落到了画上
                    PlayCustomAudio(appleAudio, appleAudioInLan);
                    // Wrong apples are brought back only once a right apple lands.
                    StartCoroutine(ReshowFaultApples());
                    // The slot is chosen by round number, not by apple type, so the basket fills
                    // in order.
                    apples_lan[needIndex].SetActive(true);
                }
                else
                {
                    //苹果没有落到画上
                    PlayCustomAudio(appleAudio, appleAudioDown);
                }
                // Runs for both outcomes; a wrong tap leaves needIndex unchanged, so the same word
                // is asked again.
                StartCoroutine(ResetNextGame(isTouchTrue));
            }
        }
    }

    /// <summary>
    /// Intro: animation "9", a 2 s wait, the start speech with "8" for the clip's length, then back
    /// to "9", the first word, and touches enabled 0.5 s later.
    /// </summary>
    IEnumerator InitGameStart()
    {
        lanbetro.animation.Play("9", -1);
        yield return new WaitForSeconds(2);
        //播放开始的语音
        PlayCustomAudio(audioPlayer, lanbetro_start);
        //播放说话动画
        lanbetro.animation.Play("8", -1);
        yield return new WaitForSeconds(lanbetro_start.length);
        //播放沉寂动画
        lanbetro.animation.Play("9", -1);
        //读取当前苹果对应的字
        PlayWordAudio();

        yield return new WaitForSeconds(0.5f);
        isTouchEnabled = true;
    }
    /// <summary>
    /// needIndex advances only on a right tap; once it reaches 8 the game ends instead of asking
    /// again.
    /// </summary>
    IEnumerator ResetNextGame(bool isTrue)
    {
        if (isTrue)
        {
            needIndex++;
            if (isHadTouchFault)
            {
                // After a round with wrong taps, the next word comes 1.7 s after landing instead
                // of 0.5 s, later than ReshowFaultApples' 0.5 s delay started in the same frame.
                yield return new WaitForSeconds(1.2f);
                isHadTouchFault = false;
            }
        }
        if (needIndex < 8)
        {
            yield return new WaitForSeconds(0.5f);
            //下一个苹果的展示
            PlayWordAudio();

            yield return new WaitForSeconds(0.5f);
            isTouchEnabled = true;
        }
        else
        {
            //游戏结束
            StartCoroutine(GameOver());
        }
    }
    /// <summary>
    /// Plays the end speech with animation "8", returns to "9", shows the game-over object,
    /// broadcasts "finishGames", and 4 s later stores "Main_Scene" in CommonData.curGameName before
    /// loading the "Loading" scene.
    /// </summary>
    IEnumerator GameOver()
    {
        yield return new WaitForSeconds(0.5f);
        lanbetro.animation.Play("8", -1);
        PlayCustomAudio(audioPlayer, lanbetro_end);

        yield return new WaitForSeconds(lanbetro_end.length);
        lanbetro.animation.Play("9", -1);

        yield return new WaitForSeconds(1);
        _gameOver.SetActive(true);
        Messenger.Broadcast("finishGames");
        yield return new WaitForSeconds(4);
        CommonData.curGameName = "Main_Scene";
        UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
    }
    #region 触碰事件
    /// <summary>
    /// 点击到正确的苹果后的事件
    /// </summary>
    /// <param name="apple"></param>
    void TouchTrueAppleEvent(Apple apple)
    {
        apple.IsTouchTrue = true;

        // The flight path ends at the basket's position.
        appleAction_List = apple.GetAppleActionPath(false, appleLan.transform.position);
        actionApple = apple.AppleAnimation.gameObject;
        //播放触碰苹果动画
        TouchAppleAnimation(apple.AppleAnimation);
        lanbetro.animation.Play("11", -1);

        PlayTouchAudio(true);
    }

    /// <summary>
    /// 点击到错误的苹果后的事件
    /// </summary>
    /// <param name="apple"></param>
    void TouchFaultAppleEvent(Apple apple)
    {
        falseApple.Add(apple);
        apple.IsTouchTrue = false;
        // The drop path needs no target.
        appleAction_List = apple.GetAppleActionPath(true);
        actionApple = apple.AppleAnimation.gameObject;
        //播放触碰苹果动画
        TouchAppleAnimation(apple.AppleAnimation);
        lanbetro.animation.Play("10", -1);

        PlayTouchAudio(false);
    }
    #endregion
    /// <summary>
    /// 初始化苹果动画
    /// </summary>
    void InitAppleShowAnimation()
    {
        // Tree apple i gets type apple_RandomList[i] and a looping name that is 3 above the name
        // TouchAppleAnimation will play; for type 1 that is 28 here and 25 on touch.
        for (int i = 0; i < apple_RandomList.Length; i++)
        {
            int index = apple_RandomList[i];
            apples_tree[i].AppleType = index;
            switch (index)
            {
                case 1:
                    apples_tree[i].AppleAnimation.animation.Play("28", -1);
                    break;
                case 2:
                    apples_tree[i].AppleAnimation.animation.Play("32", -1);
                    break;
                case 3:
                    apples_tree[i].AppleAnimation.animation.Play("8", -1);
                    break;
                case 4:
                    apples_tree[i].AppleAnimation.animation.Play("4", -1);
                    break;
                case 5:
                    apples_tree[i].AppleAnimation.animation.Play("16", -1);
                    break;
                case 6:
                    apples_tree[i].AppleAnimation.animation.Play("12", -1);
                    break;
                case 7:
                    apples_tree[i].AppleAnimation.animation.Play("20", -1);
                    break;
                case 8:
                    apples_tree[i].AppleAnimation.animation.Play("24", -1);
                    break;
            }
        }
    }

    /// <summary>
    /// After 0.5 s, if any wrong apples are pending, plays the re-show sound once, resets each
    /// apple, then clears the list.
    /// </summary>
    IEnumerator ReshowFaultApples()
    {
        yield return new WaitForSeconds(0.5f);
        if (falseApple.Count > 0)
        {
            PlayCustomAudio(appleAudio, appleShowAudio);
            for (int i = 0; i < falseApple.Count; i++)
            {
                falseApple[i].ReshowApple();
            }
            falseApple.Clear();
        }
    }

    #region 动画播放
    void TouchAppleAnimation(UnityArmatureComponent target)
    {
        // Derives the touch animation from the one currently playing by subtracting 3, so
        // lastAnimationName must parse as an integer; for example, 28 becomes 25.
        int index = int.Parse(target.animation.lastAnimationName);
        int playIndex = index - 3;
        string aniName = playIndex.ToString();
        target.animation.Play(aniName, -1);
    }

    /// <summary>
    /// Registered on every tree apple in GetAllApplesFromTree, so it fires for whichever apple
    /// finished an animation; only COMPLETE is handled.
    /// </summary>
    void AppleAnimationEvent(string type, EventObject eventObject)
    {
        switch (type)
        {
            case EventObject.COMPLETE: //动画播放结束事件
                // Names 1, 5 and so on up to 29 are the touch names (loop name minus 3); their
                // completion starts the path motion in Update.
                if (eventObject.animationState.name == "1" || eventObject.animationState.name == "5" ||
                    eventObject.animationState.name == "9" || eventObject.animationState.name == "13" ||
                    eventObject.animationState.name == "17" || eventObject.animationState.name == "21" ||
                    eventObject.animationState.name == "25" || eventObject.animationState.name == "29")
                {
                    isStartAppleAction = true;
                }
                else if (eventObject.animationState.name == "3" || eventObject.animationState.name == "7" ||
                    eventObject.animationState.name == "11" || eventObject.animationState.name == "15" ||
                    eventObject.animationState.name == "19" || eventObject.animationState.name == "23" ||
                    eventObject.animationState.name == "27" || eventObject.animationState.name == "31")
                {
                    // Names 3, 7 and so on up to 31 are the names ReshowApple plays; on completion
                    // the armature moves on to the next name, the type's loop from
                    // InitAppleShowAnimation.
                    string animName = (int.Parse(eventObject.animationState.name) + 1).ToString();
                    eventObject.armature.animation.Play(animName, -1);
                }
                else if (eventObject.animationState.name == "34")
                {
                    // Uses actionApple, not the armature that sent the event, so it shrinks the
                    // apple that was tapped last.
                    actionApple.transform.localScale = Vector3.zero;
                }
                break;
        }
    }
    #endregion

    /// <summary>
    /// 随机数列
    /// </summary>
    /// <returns></returns>
    int[] RandomList()
    {
        // Swaps each position with a random one in 0-7, since Range excludes the int upper bound.
        // Swaps keep the values, so the result is always a permutation of 1-8.
        int[] arrayNum = new int[8] { 1, 2, 3, 4, 5, 6, 7, 8 };
        for (int i = 0; i < arrayNum.Length; i++)
        {
            int index = UnityEngine.Random.Range(0, 8);
            int priIndex = arrayNum[index];
            int nowIndex = arrayNum[i];
            arrayNum[i] = priIndex;
            arrayNum[index] = nowIndex;
        }
        return arrayNum;
    }

    /// <summary>
    /// 播放字的音频
    /// </summary>
    void PlayWordAudio()
    {
        AudioClip needAudio;
        // Example: if audio_RandomList[needIndex] is 5, word_audioes[4], audio_ma, is played.
        int randomNum = audio_RandomList[needIndex];
        needAudio = word_audioes[randomNum - 1];
        PlayCustomAudio(audioPlayer, needAudio);
    }

    /// <summary>
    /// Returns lanbetro to "9" once the reaction clip has had time to finish.
    /// </summary>
    IEnumerator AudioClipEvent(AudioClip clip)
    {
        float length = clip.length;
        yield return new WaitForSeconds(length);
        //播放沉寂动画
        lanbetro.animation.Play("9", -1);
    }

    /// <summary>
    /// 播放点击时的语音
    /// </summary>
    /// <param name="isTrue"></param>
    void PlayTouchAudio(bool isTrue)
    {
        AudioClip needAudio;
        if (isTrue)
        {
            // Random.Range with ints excludes the upper bound, so every clip can be chosen and the
            // index stays in range.
            int randomNum = UnityEngine.Random.Range(0, touch_right_audioes.Length);
            needAudio = touch_right_audioes[randomNum];
        }
        else
        {
            int randomNum = UnityEngine.Random.Range(0, touch_fault_audioes.Length);
            needAudio = touch_fault_audioes[randomNum];
        }
        PlayCustomAudio(audioPlayer, needAudio);
        StartCoroutine(AudioClipEvent(needAudio));
    }

    /// <summary>
    /// The same two sources are reused for every clip; each call replaces the source's clip, turns
    /// looping off and plays it from the start.
    /// </summary>
    void PlayCustomAudio(AudioSource player, AudioClip clip)
    {
        player.clip = clip;
        player.loop = false;
        player.Play();
    }

    #region 初始化获取对象

    /// <summary>
    /// Expects children pg_1 to pg_8 under "Apples"; tree index i is pg_(i+1), and its current
    /// position becomes ShowPosition.
    /// </summary>
    Apple[] GetAllApplesFromTree()
    {
        GameObject applesFatherObj = GameObject.Find("Apples").gameObject;
        Apple[] applesList = new Apple[8];
        for (int i = 0; i < 8; i++)
        {
            string AppleName = "pg_" + (i + 1);
            GameObject appleItem = applesFatherObj.transform.Find(AppleName).gameObject;
            applesList[i] = new Apple();
            applesList[i].AppleAnimation = appleItem.GetComponent<UnityArmatureComponent>();
            applesList[i].IsTouchTrue = false;
            applesList[i].ShowPosition = appleItem.transform.position;

            applesList[i].AppleAnimation.AddEventListener(DragonBones.EventObject.COMPLETE, AppleAnimationEvent);
        }
        return applesList;
    }

    /// <summary>
    /// Basket slots apple_1 to apple_8 under "lan"; slot i is shown when round i is answered right.
    /// </summary>
    GameObject[] GetAllApplesFromLan()
    {
        GameObject applesFatherObj = GameObject.Find("lan").gameObject;
        GameObject[] applesList = new GameObject[8];
        for (int i = 0; i < 8; i++)
        {
            string AppleName = "apple_" + (i + 1);
            GameObject appleItem = applesFatherObj.transform.Find(AppleName).gameObject;
            applesList[i] = appleItem;
        }
        return applesList;
    }

    #endregion


}
