/*
 * Runs a four-bubble matching round: after an intro clip, four bubbles are dealt consecutive
 * types, one is picked as the target, its sound is played, and the player taps the bubble that
 * matches. Start looks up scene objects and registers DragonBones completion listeners, then
 * startGame leads into chooseNum, showBubbleAction and startBubbleAudio, which opens touch. Update
 * raycasts taps and branches to chooseRight or chooseWrong, which share _choose_num, _level and
 * touchEnable with the coroutines and animation handlers. Each right answer raises _level,
 * advances the blood and character animations and reshuffles the bubbles through
 * resetBubbleAction, while a wrong answer replays the prompt. At the eighth right answer the
 * bubbles are hidden, and a chain of completion handlers (character, heat ball, deer) ends in
 * endGame, which loads the next scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using LitJson;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// The handlers and coroutines run one after another, so the steps of each must keep the order they
/// have.
/// </summary>
public class ancientTree_all_2 : ILMonoBehaviour
{

    /// <summary>
    /// Public, but initAudio replaces it with the object fetched through GetObjectParam, so a value
    /// set in the Inspector is overwritten.
    /// </summary>
    public GameObject audioPlayer_Object;
    /// <summary>
    /// Foreground source used by PlayCustomAudio for prompts, feedback and the end clip; it holds
    /// one clip at a time, so each call replaces what is playing.
    /// </summary>
    private AudioSource audioPlayer;
    public GameObject audioPlayer_Object_Bg;
    /// <summary>
    /// Separate background source, so the looping music keeps going when foreground clips change.
    /// </summary>
    private AudioSource audioPlayerBg;

    private UnityArmatureComponent _blood;
    private UnityArmatureComponent _energy;
    private UnityArmatureComponent _bubble1;
    private UnityArmatureComponent _bubble2;
    private UnityArmatureComponent _bubble3;
    private UnityArmatureComponent _bubble4;
    private UnityArmatureComponent _jiujiu;
    private UnityArmatureComponent _heatBall;
    private UnityArmatureComponent _deer;
    private GameObject _bubbleObject1;
    private GameObject _bubbleObject2;
    private GameObject _bubbleObject3;
    private GameObject _bubbleObject4;
    private GameObject _bloodObject;
    private GameObject _energyObject;
    private GameObject _jiujiuObject;
    /// <summary>
    /// Bubble models in scene order: index 0 to 3 is bubble_1 to bubble_4, which Update relies on
    /// when it maps a hit object name to an index.
    /// </summary>
    private List<ancientTree_bubbleMode> _bubbleList;

    /// <summary>
    /// Filled in initAudio; startBubbleAudio picks one of the six syllable clips by the target
    /// type.
    /// </summary>
    private AudioClip lanbetroBegin, audio_ji, audio_qi, audio_xi, audio_ju, audio_qu, audio_xu;
    /// <summary>
    /// Public, but initAudio overwrites all of these, as it does the other public clips below.
    /// </summary>
    public AudioClip audioCommon_wrong1,audioCommon_wrong2,audioCommon_wrong3,audioCommon_wrong4,audioCommon_wrong5,audioCommon_wrong6;
    public AudioClip audioCommon_right1, audioCommon_right2, audioCommon_right3, audioCommon_right4, audioCommon_right5;
    public AudioClip game_end,ancientTree_2_bg,bubble_round,audiocommon_touch,emerge_fly,bubble_2,bubble_3;
    public AudioClip qq_blood_1,qq_blood_11;
    public AudioClip miqiu_10,miqiu_11,miqiu_12,miqiu_13,heat_2,deer_3;

    /// <summary>
    /// Size the bubbles grow to; Start and showBubbleAction both set it to 0.8, so an Inspector
    /// value has no effect.
    /// </summary>
    public float _common_scale;
    /// <summary>
    /// Used first as a running counter while types are dealt in chooseNum and resetBubbleAction,
    /// then holds the target type that Update compares each tapped bubble against.
    /// </summary>
    private int _choose_num;
    /// <summary>
    /// Gate for Update: startBubbleAudio opens it, and any accepted tap closes it until the next
    /// prompt.
    /// </summary>
    private bool touchEnable;
    /// <summary>
    /// Count of right answers, 0 to 8; chooseRight picks animations from it and ends the round at
    /// 8, and the character handler checks it for levels 3 and 8.
    /// </summary>
    private int _level;
    /// <summary>
    /// Animation name saved by chooseWrong before a wrong reaction, so the character handler can
    /// return to it when "6" or "13_0" completes.
    /// </summary>
    private String _lastAction;
    /// <summary>
    /// Scene position of the heat ball, saved before the ball is parked on the character; startHeat
    /// tweens it back here.
    /// </summary>
    private Vector3 heatPos;
    private GameObject _gameOver;

    void Start()
    {
        // GameObject.Find returns only active objects, so the lookup has to come before the object
        // is deactivated; this reference is the only way back to it.
        _gameOver = GameObject.Find("GameOver_new_1");
        _gameOver.SetActive(false);
        _common_scale = 0.8f;
        _choose_num = 0;
        _level = 0;
        // Touch stays off through the intro until the first prompt starts.
        touchEnable = false;
        _bubbleList = new List<ancientTree_bubbleMode>();
        // initAudio must run before startGame, whose first step plays lanbetroBegin through
        // audioPlayer, and initBubbles must fill _bubbleList before chooseNum indexes it.
        initJiuJiu();
        initAudio();
        initBlood();
        initBubbles();
        initEnergy();
        StartCoroutine(startGame());
        // Started after the intro clip is already playing; it uses the other source, so neither
        // cuts off the other.
        PlayCustomBgAudio(ancientTree_2_bg, true);
    }

    private void initJiuJiu()
    {
        // Completion of the character's animations drives most of the round; see
        // JIUJIUAnimationEventHandler.
        _jiujiu= GameObject.Find("ancientTree_jiujiu").GetComponent<UnityArmatureComponent>();
        _jiujiuObject = GameObject.Find("ancientTree_jiujiu");
        _jiujiu.AddEventListener(EventObject.COMPLETE, JIUJIUAnimationEventHandler);
        _heatBall= GameObject.Find("heat_ball").GetComponent<UnityArmatureComponent>();
        _heatBall.AddEventListener(EventObject.COMPLETE, HeatBallAnimationEventHandler);
        // The ball starts on the character and stays hidden until level 8; startHeat later flies
        // it up and back to this saved spot.
        heatPos = _heatBall.transform.position;
        _heatBall.transform.position = _jiujiu.transform.position;
        _heatBall.gameObject.SetActive(false);
        
        _deer = GameObject.Find("ancientTrees_deer").GetComponent<UnityArmatureComponent>();
        // Completion of the deer's animation closes the ending chain into endGame.
        _deer.AddEventListener(EventObject.COMPLETE, DeerAnimationEventHandler);
    }

    private void initEnergy()
    {
        _energyObject = GameObject.Find("ancientTree_energy");
        // Zero scale hides the energy effect until chooseRight grows it at a tapped bubble.
        _energyObject.transform.localScale = new Vector3(0, 0, 0);
        _energy = GameObject.Find("ancientTree_energy").GetComponent<UnityArmatureComponent>();
    }

    private void initBlood()
    {
        _blood = GameObject.Find("ancientTree_jiujiu_blood").GetComponent<UnityArmatureComponent>();
        _blood.AddEventListener(EventObject.COMPLETE, bloodAnimationEventHandler);
        _bloodObject = GameObject.Find("ancientTree_jiujiu_blood");
        // Hidden through the intro; startGame shows it and plays its first animation.
        _bloodObject.SetActive(false);
    }

    private void chooseNum()
    {
        // Deals four consecutive types modulo 6, so the four bubbles get different types. Example:
        // a start of 4 gives types 4, 5, 0, 1, and a random index of 2 then makes the target type
        // 0.
        _choose_num = UnityEngine.Random.Range(0, 6);
        for (int i = 0; i < 4; i++)
        {
            _bubbleList[i].setType(_choose_num%6);
            _choose_num++;
        }
        // The target is read back from one of the dealt bubbles, so it always names a type that is
        // on screen.
        int _num = UnityEngine.Random.Range(0, 4);
        _choose_num = _bubbleList[_num].getType();
        StartCoroutine(showBubbleAction());
    }

    /// <summary>
    /// Entry for the rounds after the first; unlike chooseNum it shrinks the bubbles first, and
    /// resetBubbleAction deals the new types itself.
    /// </summary>
    private void resetChooseNum()
    {
        StartCoroutine(resetBubbleAction());
    }
    

    IEnumerator startBubbleAudio()
    {
        // Touch opens before the prompt plays, so a tap during the prompt is already accepted.
        touchEnable = true;
        // Case labels are ancientTree_bubbleMode constants compared with the target type; if none
        // matches, no clip plays and the coroutine ends at once.
        switch(_choose_num)
        {
            case ancientTree_bubbleMode.JI:
                PlayCustomAudio(audio_ji, false);
                yield return new WaitForSeconds(audio_ji.length);
                break;
            case ancientTree_bubbleMode.JU:
                PlayCustomAudio(audio_ju, false);
                yield return new WaitForSeconds(audio_ju.length);
                break;
            case ancientTree_bubbleMode.QI:
                PlayCustomAudio(audio_qi, false);
                yield return new WaitForSeconds(audio_qi.length);
                break;
            case ancientTree_bubbleMode.QU:
                PlayCustomAudio(audio_qu, false);
                yield return new WaitForSeconds(audio_qu.length);
                break;
            case ancientTree_bubbleMode.XI:
                PlayCustomAudio(audio_xi, false);
                yield return new WaitForSeconds(audio_xi.length);
                break;
            case ancientTree_bubbleMode.XU:
                PlayCustomAudio(audio_xu, false);
                yield return new WaitForSeconds(audio_xu.length);
                break;
        }
    }

    IEnumerator showBubbleAction()
    {
        // Played at a fixed point in front of the scene at full volume, independent of both
        // sources.
        AudioSource.PlayClipAtPoint(bubble_round,new Vector3(0,0,-10),1);
        _common_scale = 0.8f;
        // Range with int bounds excludes the maximum, so the multiplier is 1 to 4 and the target
        // angle 720 to 2880 degrees, always whole turns, so the bubbles end upright.
        int _num = UnityEngine.Random.Range(1, 5);
        iTween.ScaleTo(_bubbleObject1, new Vector3(_common_scale,_common_scale,_common_scale),2f);
        iTween.RotateTo(_bubbleObject1, new Vector3(0, 0, 720*_num), 2f);  
        iTween.ScaleTo(_bubbleObject2, new Vector3(_common_scale,_common_scale,_common_scale),2f); 
        iTween.RotateTo(_bubbleObject2, new Vector3(0, 0, 720 * _num), 2f);
        iTween.ScaleTo(_bubbleObject3, new Vector3(_common_scale, _common_scale, _common_scale), 2f);
        iTween.RotateTo(_bubbleObject3, new Vector3(0, 0, 720 * _num), 2f);
        iTween.ScaleTo(_bubbleObject4, new Vector3(_common_scale, _common_scale, _common_scale), 2f);
        iTween.RotateTo(_bubbleObject4, new Vector3(0, 0, 720 * _num), 2f);
        // The prompt waits for the 2-second grow, so the bubbles are in place when touch opens.
        yield return new WaitForSeconds(2f);
        StartCoroutine(startBubbleAudio());
    }

    /// <summary>
    /// Shrinks all four bubbles to zero in 1 second, deals new types while they are invisible, then
    /// grows them back in 0.5 seconds before prompting again.
    /// </summary>
    IEnumerator resetBubbleAction()
    {
        AudioSource.PlayClipAtPoint(bubble_round, new Vector3(0, 0, -10), 1);
        Hashtable args = new Hashtable();
        args.Add("x", 0);
        args.Add("y", 0);
        args.Add("z", 0);
        args.Add("time", 1.0f);
        args.Add("loopType", iTween.LoopType.none);
        args.Add("easeType", iTween.EaseType.linear);
        // Multiplier 3 to 5 gives whole turns again; the spin lasts 2 seconds, past the 1-second
        // shrink, so the bubbles keep turning as they regrow.
        int _num = UnityEngine.Random.Range(3, 6);
        iTween.ScaleTo(_bubbleObject1, args);
        iTween.RotateTo(_bubbleObject1, new Vector3(0, 0, 360 * _num), 2f);
        iTween.ScaleTo(_bubbleObject2, args);
        iTween.RotateTo(_bubbleObject2, new Vector3(0, 0, 360 * _num), 2f);
        iTween.ScaleTo(_bubbleObject3, args);
        iTween.RotateTo(_bubbleObject3, new Vector3(0, 0, 360 * _num), 2f);
        iTween.ScaleTo(_bubbleObject4, args);
        iTween.RotateTo(_bubbleObject4, new Vector3(0, 0, 360 * _num), 2f);
        yield return new WaitForSeconds(1f);
        // Same dealing as chooseNum, done while the bubbles are at zero scale; e.g. a start of 5
        // gives types 5, 0, 1, 2.
        _choose_num = UnityEngine.Random.Range(0, 6);
        for (int i = 0; i < 4; i++)
        {
            _bubbleList[i].setType(_choose_num % 6);
            _choose_num++;
        }
        int _index = UnityEngine.Random.Range(0, 4);
        _choose_num = _bubbleList[_index].getType();
        Hashtable args1 = new Hashtable();
        args1.Add("x", _common_scale);
        args1.Add("y", _common_scale);
        args1.Add("z", _common_scale);
        args1.Add("time", 0.5f);
        args1.Add("loopType", iTween.LoopType.none);
        args1.Add("easeType", iTween.EaseType.linear);
        iTween.ScaleTo(_bubbleObject1, args1);
        iTween.ScaleTo(_bubbleObject2, args1);
        iTween.ScaleTo(_bubbleObject3, args1);
        iTween.ScaleTo(_bubbleObject4, args1);
        // Waits 1 second, longer than the 0.5-second regrow, before the prompt opens touch.
        yield return new WaitForSeconds(1f);
        StartCoroutine(startBubbleAudio());
    }

    private void initBubbles()
    {
        // Each model keeps its bubble's armature and scene position; chooseRight later uses the
        // position as the start point of the energy effect.
        _bubble1 = GameObject.Find("ancientTree_2_bubble_1").GetComponent<UnityArmatureComponent>();
        ancientTree_bubbleMode _bubbleMode = new ancientTree_bubbleMode();
        _bubbleMode.setPos(GameObject.Find("ancientTree_2_bubble_1").transform.position);
        _bubbleMode.setNode(_bubble1);
        _bubbleList.Add(_bubbleMode);
        _bubble2= GameObject.Find("ancientTree_2_bubble_2").GetComponent<UnityArmatureComponent>();
        _bubbleMode = new ancientTree_bubbleMode();
        _bubbleMode.setPos(GameObject.Find("ancientTree_2_bubble_2").transform.position);
        _bubbleMode.setNode(_bubble2);
        _bubbleList.Add(_bubbleMode);
        _bubble3 = GameObject.Find("ancientTree_2_bubble_3").GetComponent<UnityArmatureComponent>();
        _bubbleMode = new ancientTree_bubbleMode();
        _bubbleMode.setPos(GameObject.Find("ancientTree_2_bubble_3").transform.position);
        _bubbleMode.setNode(_bubble3);
        _bubbleList.Add(_bubbleMode);
        _bubble4 = GameObject.Find("ancientTree_2_bubble_4").GetComponent<UnityArmatureComponent>();
        _bubbleMode = new ancientTree_bubbleMode();
        _bubbleMode.setPos(GameObject.Find("ancientTree_2_bubble_4").transform.position);
        _bubbleMode.setNode(_bubble4);
        _bubbleList.Add(_bubbleMode);
        _bubbleObject1 = GameObject.Find("ancientTree_2_bubble_1");
        // Zero scale hides the bubbles until showBubbleAction grows them.
        _bubbleObject1.transform.localScale = new Vector3(0,0,0);
        _bubbleObject2 = GameObject.Find("ancientTree_2_bubble_2");
        _bubbleObject2.transform.localScale = new Vector3(0, 0, 0);
        _bubbleObject3 = GameObject.Find("ancientTree_2_bubble_3");
        _bubbleObject3.transform.localScale = new Vector3(0, 0, 0);
        _bubbleObject4 = GameObject.Find("ancientTree_2_bubble_4");
        _bubbleObject4.transform.localScale = new Vector3(0, 0, 0);
    }

    void bloodAnimationEventHandler(string type, EventObject eventObject)
    {
        switch (type)
        {
            case DragonBones.EventObject.COMPLETE:
                if (eventObject.animationState.name == "1")
                {
                }
                break;
        }
    }

    IEnumerator endGame()
    {
        // Called once the deer's animation "3" completes; the 2-second pause comes before the
        // game-over object is shown.
        yield return new WaitForSeconds(2f);
        _gameOver.SetActive(true);
        Messenger.Broadcast("finishGames");
        yield return new WaitForSeconds(4.0f);
        // The game name is stored before the Loading scene is loaded.
        CommonData.curGameName = "Main_Scene";
        SceneManager.LoadScene("Loading");
    }

    IEnumerator startHeat()
    {
        // The rise takes 1.5 seconds but the return to heatPos starts at 1.2 seconds, so the two
        // tweens overlap; the ball starts from the character's position where initJiuJiu parked
        // it.
        iTween.MoveBy(_heatBall.gameObject, new Vector3(0, 2.5f, 0), 1.5f);
        yield return new WaitForSeconds(1.2f);
        iTween.MoveTo(_heatBall.gameObject, heatPos, 1.5f);
        yield return new WaitForSeconds(1.5f);
        // Animation "4" starts after the return; its completion continues in
        // HeatBallAnimationEventHandler.
        _heatBall.animation.Play("4",-1);
    }

    IEnumerator horseHeat()
    {
        // Started when heat-ball animation "4" completes; the deer's "3" then leads through
        // DeerAnimationEventHandler into endGame.
        yield return new WaitForSeconds(2f);
        _heatBall.animation.Play("5", -1);
        AudioSource.PlayClipAtPoint(deer_3, new Vector3(0, 0, -10), 1);
        _deer.animation.Play("3", -1);
    }

    void HeatBallAnimationEventHandler(string type, EventObject eventObject)
    {
        switch (type)
        {
            case DragonBones.EventObject.COMPLETE:
                // Completion of "4" plays a sound, animation "2" and starts horseHeat.
                if (eventObject.animationState.name == "4")
                {
                    AudioSource.PlayClipAtPoint(heat_2, new Vector3(0, 0, -10), 1);
                    _heatBall.animation.Play("2", -1);
                    StartCoroutine(horseHeat());
                }
                else if (eventObject.animationState.name == "7")
                {
                }
                break;
        }
    }

    void DeerAnimationEventHandler(string type, EventObject eventObject)
    {
        switch (type)
        {
            case DragonBones.EventObject.COMPLETE:
                // After "3" the deer plays "4" while endGame counts down its delays.
                if (eventObject.animationState.name == "3")
                {
                    _deer.animation.Play("4", -1);
                    StartCoroutine(endGame());
                }
                else if (eventObject.animationState.name == "7")
                {
                }
                break;
        }
    }

    /// <summary>
    /// Each completed character animation picks the next one. Reactions "5", "9" and "14" from
    /// chooseRight settle into "8" or "10", wrong reactions "6" and "13_0" return to _lastAction,
    /// and the ending path runs "11" at level 8 to "12", whose completion starts startHeat.
    /// </summary>
    void JIUJIUAnimationEventHandler(string type, EventObject eventObject)
    {
        switch (type)
        {
            case DragonBones.EventObject.COMPLETE:
                if (eventObject.animationState.name == "12")
                {
                    // "1" plays on the character while the heat ball takes over the ending.
                    _jiujiu.animation.Play("1",-1);
                    StartCoroutine(startHeat());
                }
                else if (eventObject.animationState.name == "5")
                {
                    _jiujiu.animation.Play("8", -1);
                }
                else if (eventObject.animationState.name == "9")
                {
                    // _level is read when "9" completes; chooseRight plays "9" at levels 2 and 3,
                    // and only level 3 goes on to "13" and then "10".
                    if(_level == 3)
                    {
                        AudioSource.PlayClipAtPoint(miqiu_13, new Vector3(0, 0, -10), 1);
                        _jiujiu.animation.Play("13", -1);
                    }
                    else
                    {
                        _jiujiu.animation.Play("8", -1);
                    }
                }
                else if (eventObject.animationState.name == "6")
                {
                    _jiujiu.animation.Play(_lastAction, -1);
                }
                else if (eventObject.animationState.name == "13")
                {
                    AudioSource.PlayClipAtPoint(miqiu_10, new Vector3(0, 0, -10), 1);
                    _jiujiu.animation.Play("10", -1);
                }
                else if (eventObject.animationState.name == "14")
                {
                    _jiujiu.animation.Play("10", -1);
                }
                else if (eventObject.animationState.name == "11")
                {
                    // "111" is started first; at level 8 it is replaced at once by "12".
                    _jiujiu.animation.Play("111", -1);
                    if(_level == 8)
                    {
                        // game_end goes through the foreground source and replaces whatever clip
                        // it was playing.
                        PlayCustomAudio(game_end, false);
                        _heatBall.gameObject.SetActive(true);
                        AudioSource.PlayClipAtPoint(miqiu_12, new Vector3(0, 0, -10), 1);
                        _jiujiu.animation.Play("12", -1);
                    }
                }
                else if (eventObject.animationState.name == "13_0")
                {
                    _jiujiu.animation.Play(_lastAction, -1);
                }
                break;
        }
    }

    IEnumerator chooseRight(Vector3 _pos)
    {
        // The feedback clip runs alongside and replaces the prompt on the foreground source.
        StartCoroutine(rightAudio());
        // Starts at the tapped bubble's stored position and grows for 1.5 seconds before flying
        // off.
        _energyObject.transform.position = _pos;
        iTween.ScaleTo(_energyObject, new Vector3(0.8f, 0.8f, 0.8f), 1.5f);
        _energy.animation.Play("2",-1);
        yield return new WaitForSeconds(1.5f);
        _energy.animation.Play("3", -1);
        AudioSource.PlayClipAtPoint(emerge_fly,new Vector3(0,0,-10),1);
        // Flies to 0.11 units above the character while shrinking to zero over 1.5 seconds.
        iTween.MoveTo(_energyObject, new Vector3(_jiujiuObject.transform.position.x,_jiujiuObject.transform.position.y + 0.11f, _jiujiuObject.transform.position.z), 1.5f);
        iTween.ScaleTo(_energyObject, new Vector3(0, 0, 0), 1.5f);
        // Raised before the switch, so the switch sees the new count: the first right answer is
        // case 1.
        _level++;
        switch(_level)
        {
            case 1:
                _blood.animation.Play("3",-1);
                _jiujiu.animation.Play("5", -1);
                break;
            case 2:
                _blood.animation.Play("4",-1);
                _jiujiu.animation.Play("9", -1);
                break;
            case 3:
                _blood.animation.Play("5",-1);
                _jiujiu.animation.Play("9", -1);
                break;
            case 4:
                _blood.animation.Play("6",-1);
                _jiujiu.animation.Play("14", -1);
                break;
            case 5:
                _blood.animation.Play("7", -1);
                _jiujiu.animation.Play("14", -1);
                break;
            case 6:
                _blood.animation.Play("8", -1);
                _jiujiu.animation.Play("14", -1);
                break;
            case 7:
                _blood.animation.Play("9", -1);
                AudioSource.PlayClipAtPoint(miqiu_11, new Vector3(0, 0, -10), 1);
                _jiujiu.animation.Play("11", -1);
                break;
            case 8:
                _blood.animation.Play("10",-1);
                AudioSource.PlayClipAtPoint(miqiu_11, new Vector3(0, 0, -10), 1);
                _jiujiu.animation.Play("11", -1);
                break;

        }
        // Waits until the 1.5-second fly-in has finished before the bubbles reshuffle.
        yield return new WaitForSeconds(1.5f);
        // Below 8 the next round starts and reopens touch through startBubbleAudio; at 8 touch
        // stays off and the ending follows from the character's "11" completion.
        if(_level<8)
        {
            resetChooseNum();
        }
        else
        {
            _bubbleObject1.SetActive(false);
            _bubbleObject2.SetActive(false);
            _bubbleObject3.SetActive(false);
            _bubbleObject4.SetActive(false);
            _bloodObject.SetActive(false);
        }
    }

    IEnumerator rightAudio()
    {
        // Range 1 to 6 yields 1 to 5, one case for each of the five clips.
        int _rightAudio = UnityEngine.Random.Range(1,6);
        switch(_rightAudio)
        {
            case 1:
                PlayCustomAudio(audioCommon_right1, false);
                yield return new WaitForSeconds(audioCommon_right1.length);
                break;
            case 2:
                PlayCustomAudio(audioCommon_right2, false);
                yield return new WaitForSeconds(audioCommon_right2.length);
                break;
            case 3:
                PlayCustomAudio(audioCommon_right3, false);
                yield return new WaitForSeconds(audioCommon_right3.length);
                break;
            case 4:
                PlayCustomAudio(audioCommon_right4, false);
                yield return new WaitForSeconds(audioCommon_right4.length);
                break;
            case 5:
                PlayCustomAudio(audioCommon_right5, false);
                yield return new WaitForSeconds(audioCommon_right5.length);
                break;
        }
    }

    IEnumerator chooseWrong()
    {
        // Saved before the reaction plays, so the character handler can restore the animation that
        // was running.
        _lastAction = _jiujiu.animation.lastAnimationName;
        // Levels 0 to 3 use "6", level 4 and up "13_0"; both return to _lastAction when they
        // complete.
        if(_level <4)
        {
            _jiujiu.animation.Play("6", -1);
        }
        else
        {
            _jiujiu.animation.Play("13_0", -1);
        }
        // Range 1 to 7 yields 1 to 6, one case for each wrong clip.
        int _wrongAudio = UnityEngine.Random.Range(1, 7);
        switch (_wrongAudio)
        {
            case 1:
                PlayCustomAudio(audioCommon_wrong1, false);
                yield return new WaitForSeconds(audioCommon_wrong1.length);
                break;
            case 2:
                PlayCustomAudio(audioCommon_wrong2, false);
                yield return new WaitForSeconds(audioCommon_wrong2.length);
                break;
            case 3:
                PlayCustomAudio(audioCommon_wrong3, false);
                yield return new WaitForSeconds(audioCommon_wrong3.length);
                break;
            case 4:
                PlayCustomAudio(audioCommon_wrong4, false);
                yield return new WaitForSeconds(audioCommon_wrong4.length);
                break;
            case 5:
                PlayCustomAudio(audioCommon_wrong5, false);
                yield return new WaitForSeconds(audioCommon_wrong5.length);
                break;
            case 6:
                PlayCustomAudio(audioCommon_wrong6, false);
                yield return new WaitForSeconds(audioCommon_wrong6.length);
                break;
        }
        // The prompt returns after the wrong clip's length plus 0.5 seconds.
        yield return new WaitForSeconds(0.5f);
        // startBubbleAudio sets touchEnable as soon as it starts, so touch is already open before
        // the next line sets it again.
        StartCoroutine(startBubbleAudio());
        touchEnable = true;
    }

    void Update()
    {
        // Taps are ignored unless a prompt has opened touch.
        if (touchEnable && Input.GetMouseButtonDown(0))//获取当前屏幕当前手指触控的方式    
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);//获取从摄像机到屏幕的屏幕点来投射射线，然后将此射线赋给ray          
            RaycastHit hit;
            // Physics.Raycast hits only 3D colliders; the hit object's name selects the index into
            // _bubbleList.
            if (Physics.Raycast(ray, out hit))//碰撞到物体的射线           
            {
                if (hit.collider.gameObject.name == "ancientTree_2_bubble_1")
                {
                    // A tap on the target hides the bubble and starts chooseRight with its stored
                    // position; touch stays closed until the next prompt.
                    if (_bubbleList[0].getType() == _choose_num)
                    {
                        touchEnable = false;
                        _bubbleList[0].hide();
                        AudioSource.PlayClipAtPoint(bubble_2, new Vector3(0, 0, -10), 1);
                        StartCoroutine(chooseRight(_bubbleList[0].getPos()));
                    }
                    else if(!_bubbleList[0].isWrong())
                    {
                        touchEnable = false;
                        AudioSource.PlayClipAtPoint(bubble_3, new Vector3(0, 0, -10), 1);
                        StartCoroutine(chooseWrong());
                        _bubbleList[0].wrong();
                    }
                }
                else if (hit.collider.gameObject.name == "ancientTree_2_bubble_2")
                {
                    if (_bubbleList[1].getType() == _choose_num)
                    {
                        touchEnable = false;
                        _bubbleList[1].hide();
                        AudioSource.PlayClipAtPoint(bubble_2, new Vector3(0, 0, -10), 1);
                        StartCoroutine(chooseRight(_bubbleList[1].getPos()));
                    }
                    else if (!_bubbleList[1].isWrong())
                    {
                        touchEnable = false;
                        StartCoroutine(chooseWrong());
                        AudioSource.PlayClipAtPoint(bubble_3, new Vector3(0, 0, -10), 1);
                        _bubbleList[1].wrong();
                    }
                }
                else if (hit.collider.gameObject.name == "ancientTree_2_bubble_3")
                {
                    if (_bubbleList[2].getType() == _choose_num)
                    {
                        touchEnable = false;
                        _bubbleList[2].hide();
                        AudioSource.PlayClipAtPoint(bubble_2, new Vector3(0, 0, -10), 1);
                        StartCoroutine(chooseRight(_bubbleList[2].getPos()));
                    }
                    else if (!_bubbleList[2].isWrong())
                    {
                        touchEnable = false;
                        AudioSource.PlayClipAtPoint(bubble_3, new Vector3(0, 0, -10), 1);
                        StartCoroutine(chooseWrong());
                        _bubbleList[2].wrong();
                    }
                }
                else if (hit.collider.gameObject.name == "ancientTree_2_bubble_4")
                {
                    if (_bubbleList[3].getType() == _choose_num)
                    {
                        touchEnable = false;
                        _bubbleList[3].hide();
                        StartCoroutine(chooseRight(_bubbleList[3].getPos()));
                        AudioSource.PlayClipAtPoint(bubble_2, new Vector3(0, 0, -10), 1);
                    }
                    else if (!_bubbleList[3].isWrong())
                    {
                        touchEnable = false;
                        AudioSource.PlayClipAtPoint(bubble_3, new Vector3(0, 0, -10), 1);
                        StartCoroutine(chooseWrong());
                        _bubbleList[3].wrong();
                    }
                }
            }//碰撞函数结束            
        }
    }

    void initAudio()
    {
        // Every asset comes from GetObjectParam by key, overwriting the public fields; the scene
        // objects must carry AudioSource components.
        audioPlayer_Object = GetObjectParam<GameObject>("audioPlayer");
        audioPlayer = audioPlayer_Object.GetComponent<AudioSource>();
        audioPlayer_Object_Bg = GetObjectParam<GameObject>("audioPlayerBg");
        audioPlayerBg = audioPlayer_Object_Bg.GetComponent<AudioSource>();
        lanbetroBegin = GetObjectParam<AudioClip>("lanbetroBegin");
        audio_ji = GetObjectParam<AudioClip>("audio_ji");
        audio_qi = GetObjectParam<AudioClip>("audio_qi");
        audio_xi = GetObjectParam<AudioClip>("audio_xi");
        audio_xu= GetObjectParam<AudioClip>("audio_xu");
        audio_qu = GetObjectParam<AudioClip>("audio_qu");
        audio_ju = GetObjectParam<AudioClip>("audio_ju");
        audioCommon_wrong1 = GetObjectParam<AudioClip>("audioCommon_wrong1");
        audioCommon_wrong2 = GetObjectParam<AudioClip>("audioCommon_wrong2");
        audioCommon_wrong3 = GetObjectParam<AudioClip>("audioCommon_wrong3");
        audioCommon_wrong4 = GetObjectParam<AudioClip>("audioCommon_wrong4");
        audioCommon_wrong5 = GetObjectParam<AudioClip>("audioCommon_wrong5");
        audioCommon_wrong6 = GetObjectParam<AudioClip>("audioCommon_wrong6");
        audioCommon_right1 = GetObjectParam<AudioClip>("audioCommon_right1");
        audioCommon_right2 = GetObjectParam<AudioClip>("audioCommon_right2");
        audioCommon_right3 = GetObjectParam<AudioClip>("audioCommon_right3");
        audioCommon_right4 = GetObjectParam<AudioClip>("audioCommon_right4");
        audioCommon_right5 = GetObjectParam<AudioClip>("audioCommon_right5");
        game_end = GetObjectParam<AudioClip>("game_end");
        ancientTree_2_bg = GetObjectParam<AudioClip>("ancientTree_2_bg");
        bubble_round = GetObjectParam<AudioClip>("bubble_round");
        // The key for audiocommon_touch is "common_touch"; every other key equals its field name.
        audiocommon_touch = GetObjectParam<AudioClip>("common_touch");
        emerge_fly = GetObjectParam<AudioClip>("emerge_fly");
        bubble_2 = GetObjectParam<AudioClip>("bubble_2");
        bubble_3 = GetObjectParam<AudioClip>("bubble_3");
        qq_blood_1 = GetObjectParam<AudioClip>("qq_blood_1");
        qq_blood_11 = GetObjectParam<AudioClip>("qq_blood_11");
        miqiu_10 = GetObjectParam<AudioClip>("miqiu_10");
        miqiu_11 = GetObjectParam<AudioClip>("miqiu_11");
        miqiu_12 = GetObjectParam<AudioClip>("miqiu_12");
        miqiu_13 = GetObjectParam<AudioClip>("miqiu_13");
        heat_2 = GetObjectParam<AudioClip>("heat_2");
        deer_3 = GetObjectParam<AudioClip>("deer_3");
    }

    /// <summary>
    /// The intro clip plays first; the blood display appears only after its full length.
    /// </summary>
    IEnumerator startGame()
    {
        PlayCustomAudio(lanbetroBegin, false);
        yield return new WaitForSeconds(lanbetroBegin.length);
        _bloodObject.SetActive(true);
        _blood.animation.Play("1",-1);
        AudioSource.PlayClipAtPoint(qq_blood_1,new Vector3(0,0,-10),1);
        // Deals the first bubbles and leads through showBubbleAction to the first prompt.
        chooseNum();
    }

    private void PlayCustomAudio(AudioClip clip, bool isLoop)
    {
        // Assigning a new clip stops the one playing, so each call cuts off the previous prompt or
        // feedback.
        audioPlayer.clip = clip;
        audioPlayer.Play();
        audioPlayer.loop = isLoop;
    }

    private void PlayCustomBgAudio(AudioClip clip, bool isLoop)
    {
        // Used once from Start for the looping background music.
        audioPlayerBg.clip = clip;
        audioPlayerBg.Play();
        audioPlayerBg.loop = isLoop;
    }
}
