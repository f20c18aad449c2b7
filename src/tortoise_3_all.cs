/*
 * Runs a seven-bubble listening round. Each of seven chain and bubble armature pairs gets a
 * distinct type from 1 to 7, a prompt clip for the current target type plays, and the player
 * clicks bubbles until every slot is matched. Start wires up scene objects and clips, assigns the
 * types, then game_start plays an intro before the first prompt. Update raycasts clicks against
 * the bubble names and hands off to chooseRight or chooseWrong, which play feedback and then
 * continue through newStart or showAudio. The touchEnable flag is the shared gate: showAudio opens
 * it and a click on an unused bubble closes it until the feedback is done.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;
using DragonBones;

public class tortoise_3_all : ILMonoBehaviour
{
    /// <summary>
    /// Chain armatures, one per slot; initChains pairs chain_k with bubble_k into entry k-1 of
    /// _chainList.
    /// </summary>
    private UnityArmatureComponent _chain_1;
    private UnityArmatureComponent _chain_2;
    private UnityArmatureComponent _chain_3;
    private UnityArmatureComponent _chain_4;

    private UnityArmatureComponent _chain_5;
    private UnityArmatureComponent _chain_6;
    private UnityArmatureComponent _chain_7;

    /// <summary>
    /// Bubble armatures whose GameObject names (tortoise_3_bubble_1 to 7) Update compares against
    /// the raycast hit to find the clicked slot.
    /// </summary>
    private UnityArmatureComponent _bubble_1;
    private UnityArmatureComponent _bubble_2;
    private UnityArmatureComponent _bubble_3;
    private UnityArmatureComponent _bubble_4;

    private UnityArmatureComponent _bubble_5;
    private UnityArmatureComponent _bubble_6;
    private UnityArmatureComponent _bubble_7;

    /// <summary>
    /// Seven slots in fixed order, index 0 for bubble 1 through index 6 for bubble 7; checkLock and
    /// Update address them by these positions, so the order built in initChains must be kept.
    /// </summary>
    private List<tortoise_characterMode3> _chainList;

    /// <summary>
    /// These audio fields are public, but initAudio assigns each of them again from the object
    /// params during Start, replacing whatever they held before.
    /// </summary>
    public GameObject audioPlayer_Object;
    public AudioSource audioPlayer;
    public GameObject audioPlayer_Object_Bg;
    private AudioSource audioPlayerBg;

    public AudioClip au_game_begin;
    public AudioClip au_si;
    public AudioClip au_shi;
    public AudioClip au_ri;
    public AudioClip au_zi;
    public AudioClip au_zhi;
    public AudioClip au_ci;
    public AudioClip au_chi;
    public AudioClip audioCommon_wrong1;
    public AudioClip audioCommon_wrong2;
    public AudioClip audioCommon_wrong3;
    public AudioClip audioCommon_wrong4;
    public AudioClip audioCommon_wrong5;
    public AudioClip audioCommon_wrong6;
    public AudioClip audioCommon_right1;
    public AudioClip audioCommon_right2;
    public AudioClip audioCommon_right3;
    public AudioClip audioCommon_right4;
    public AudioClip audioCommon_right5;

    public AudioClip tortoise_3_bg;
    public AudioClip audio_character_2;
    public AudioClip audio_character_3;
    public AudioClip audio_character_4;
    public AudioClip audio_chain_3;
    public AudioClip audio_chain_2;
    public AudioClip tortoise_3_end;

    void Start()
    {
        // GameObject.Find only returns active objects, so the game-over object must be looked up
        // here while it is still active, before it is hidden until GameEnd.
        _gameOver = GameObject.Find("GameOver_new_1");
        _gameOver.SetActive(false);
        // Clicks stay ignored until showAudio issues the first prompt.
        touchEnable = false;

        lockEnable = false;
        _chainList = new List<tortoise_characterMode3>();
        // The three overlay objects that checkLock fades out as slots are completed.
        tortoise_3_chain_1 = GameObject.Find("tortoise_3_chain_1");
        tortoise_3_chain_2 = GameObject.Find("tortoise_3_chain_2");
        tortoise_3_chain_3 = GameObject.Find("tortoise_3_chain_3");
        //game start
        initAudio();
        initChains();
        initChainsType();
        // game_start runs as a coroutine, so the looping background clip below starts at once
        // while the intro is still playing.
        StartCoroutine(game_start());
        PlayCustomBgAudio(tortoise_3_bg, true);
    }

    void initAudio()
    {
        // Both players come from GameObjects passed as params; PlayCustomAudio and
        // PlayCustomBgAudio drive their AudioSource components.
        audioPlayer_Object = this.GetObjectParam<GameObject>("audioPlayer");
        audioPlayer = audioPlayer_Object.GetComponent<AudioSource>();
        audioPlayer_Object_Bg = this.GetObjectParam<GameObject>("audioPlayerBg");
        audioPlayerBg = audioPlayer_Object_Bg.GetComponent<AudioSource>();
        au_game_begin = this.GetObjectParam<AudioClip>("au_game_begin");

        au_si = this.GetObjectParam<AudioClip>("au_si");
        au_shi = this.GetObjectParam<AudioClip>("au_shi");
        au_zi = this.GetObjectParam<AudioClip>("au_zi");
        au_zhi = this.GetObjectParam<AudioClip>("au_zhi");
        au_ri = this.GetObjectParam<AudioClip>("au_ri");
        au_ci = this.GetObjectParam<AudioClip>("au_ci");
        au_chi = this.GetObjectParam<AudioClip>("au_chi");

        audioCommon_wrong1 = this.GetObjectParam<AudioClip>("audioCommon_wrong1");
        audioCommon_wrong2 = this.GetObjectParam<AudioClip>("audioCommon_wrong2");
        audioCommon_wrong3 = this.GetObjectParam<AudioClip>("audioCommon_wrong3");
        audioCommon_wrong4 = this.GetObjectParam<AudioClip>("audioCommon_wrong4");
        audioCommon_wrong5 = this.GetObjectParam<AudioClip>("audioCommon_wrong5");
        audioCommon_wrong6 = this.GetObjectParam<AudioClip>("audioCommon_wrong6");

        audioCommon_right1 = this.GetObjectParam<AudioClip>("audioCommon_right1");
        audioCommon_right2 = this.GetObjectParam<AudioClip>("audioCommon_right2");
        audioCommon_right3 = this.GetObjectParam<AudioClip>("audioCommon_right3");
        audioCommon_right4 = this.GetObjectParam<AudioClip>("audioCommon_right4");
        audioCommon_right5 = this.GetObjectParam<AudioClip>("audioCommon_right5");

        tortoise_3_bg = this.GetObjectParam<AudioClip>("tortoise_3_bg");
        audio_character_2 = this.GetObjectParam<AudioClip>("audio_character_2");
        audio_character_3 = this.GetObjectParam<AudioClip>("audio_character_3");
        audio_character_4 = this.GetObjectParam<AudioClip>("audio_character_4");
        audio_chain_3 = this.GetObjectParam<AudioClip>("audio_chain_3");
        audio_chain_2 = this.GetObjectParam<AudioClip>("audio_chain_2");
        tortoise_3_end = this.GetObjectParam<AudioClip>("tortoise_3_end");
    }
    /// <summary>
    /// Plays the intro as a one-shot at (0,0,-10) through PlayClipAtPoint, waits for its length,
    /// then picks the first target. touchEnable is still false here, so no click is handled during
    /// the intro.
    /// </summary>
    IEnumerator game_start()
    {
        AudioSource.PlayClipAtPoint(au_game_begin, new Vector3(0, 0, -10), 1);
        yield return new WaitForSeconds(au_game_begin.length);

        chooseCharacter();

    }

    /// <summary>
    /// Looks up the seven bubble and seven chain armatures by name, then wraps each pair in a
    /// tortoise_characterMode3 with the shared chain clips and used set to false. GameObject.Find
    /// returns null for a name it can't find, so GetComponent would throw at that line.
    /// </summary>
    private void initChains()
    {
        _bubble_1 = GameObject.Find("tortoise_3_bubble_1").GetComponent<UnityArmatureComponent>();
        _bubble_2 = GameObject.Find("tortoise_3_bubble_2").GetComponent<UnityArmatureComponent>();
        _bubble_3 = GameObject.Find("tortoise_3_bubble_3").GetComponent<UnityArmatureComponent>();
        _bubble_4 = GameObject.Find("tortoise_3_bubble_4").GetComponent<UnityArmatureComponent>();
        _bubble_5 = GameObject.Find("tortoise_3_bubble_5").GetComponent<UnityArmatureComponent>();
        _bubble_6 = GameObject.Find("tortoise_3_bubble_6").GetComponent<UnityArmatureComponent>();
        _bubble_7 = GameObject.Find("tortoise_3_bubble_7").GetComponent<UnityArmatureComponent>();

        _chain_1 = GameObject.Find("chain_1").GetComponent<UnityArmatureComponent>();
        _chain_2 = GameObject.Find("chain_2").GetComponent<UnityArmatureComponent>();
        _chain_3 = GameObject.Find("chain_3").GetComponent<UnityArmatureComponent>();
        _chain_4 = GameObject.Find("chain_4").GetComponent<UnityArmatureComponent>();
        _chain_5 = GameObject.Find("chain_5").GetComponent<UnityArmatureComponent>();
        _chain_6 = GameObject.Find("chain_6").GetComponent<UnityArmatureComponent>();
        _chain_7 = GameObject.Find("chain_7").GetComponent<UnityArmatureComponent>();

        // i runs from 1 to 7; the cases differ only in which pair they attach, so slot i-1 ends up
        // holding chain_i and bubble_i.
        for (int i = 1; i < 8; ++i)
        {
            tortoise_characterMode3 chain = new tortoise_characterMode3();
            switch (i)
            {
                case 1:
                    chain.setChainNode(_chain_1);
                    chain.setCharaceterNode(_bubble_1);
                    chain.setChainAudio3(audio_chain_3);
                    chain.setChainAudio2(audio_chain_2);
                    chain.setUsed(false);
                    _chainList.Add(chain);
                    break;
                case 2:
                    chain.setChainNode(_chain_2);
                    chain.setCharaceterNode(_bubble_2);
                    chain.setChainAudio3(audio_chain_3);
                    chain.setChainAudio2(audio_chain_2);
                    chain.setUsed(false);
                    _chainList.Add(chain);
                    break;
                case 3:
                    chain.setChainNode(_chain_3);
                    chain.setCharaceterNode(_bubble_3);
                    chain.setChainAudio3(audio_chain_3);
                    chain.setChainAudio2(audio_chain_2);
                    chain.setUsed(false);
                    _chainList.Add(chain);
                    break;
                case 4:
                    chain.setChainNode(_chain_4);
                    chain.setCharaceterNode(_bubble_4);
                    chain.setChainAudio3(audio_chain_3);
                    chain.setChainAudio2(audio_chain_2);
                    chain.setUsed(false);
                    _chainList.Add(chain);
                    break;
                case 5:
                    chain.setChainNode(_chain_5);
                    chain.setCharaceterNode(_bubble_5);
                    chain.setChainAudio3(audio_chain_3);
                    chain.setChainAudio2(audio_chain_2);
                    chain.setUsed(false);
                    _chainList.Add(chain);
                    break;
                case 6:
                    chain.setChainNode(_chain_6);
                    chain.setCharaceterNode(_bubble_6);
                    chain.setChainAudio3(audio_chain_3);
                    chain.setChainAudio2(audio_chain_2);
                    chain.setUsed(false);
                    _chainList.Add(chain);
                    break;
                case 7:
                    chain.setChainNode(_chain_7);
                    chain.setCharaceterNode(_bubble_7);
                    chain.setChainAudio3(audio_chain_3);
                    chain.setChainAudio2(audio_chain_2);
                    chain.setUsed(false);
                    _chainList.Add(chain);
                    break;
            }
        }
    }

    /// <summary>
    /// Gives the seven slots a rotation of the types 1 to 7, so every slot has a different type.
    /// The integer Random.Range excludes its max, so type starts at 1 to 6. Example with 3: the
    /// slots get 4, 5, 6, 7, 1, 2, 3. Because the start is never 7, slot 0 never gets type 1.
    /// </summary>
    private void initChainsType()
    {
        int type = UnityEngine.Random.Range(1, 7);
        for (int i = 0; i < 7; ++i)
        {
            _chainList[i].setType( type++ % 7 + 1);
        }
    }

    private void chooseCharacter()
    {
        // Range(0, 6) yields 0 to 5, so slot 6 is never the first target. Since types are
        // distinct, only the bubble of this slot matches the target id.
        chooseIndex = UnityEngine.Random.Range(0, 6);
        choosesCharacterId = _chainList[chooseIndex].getType();
        StartCoroutine(showAudio());
  
    }

    /// <summary>
    /// Advances to the next slot, wrapping through the modulo. A right answer can only come from
    /// the slot at chooseIndex, because the types are distinct, so stepping by one visits the slots
    /// in a cycle and always lands on an unused one until all seven are done. Example: a start of 5
    /// gives targets 5, 6, 0, 1, 2, 3, 4.
    /// </summary>
    private void reChooseCharacter()
    {
        chooseIndex++ ;
        choosesCharacterId = _chainList[chooseIndex%_chainList.Count].getType();
        StartCoroutine(showAudio());
    }



    /// <summary>
    /// Opens input before the prompt plays, so the player may click while it is still sounding.
    /// Plays the clip matching the target id and waits for its length; an id matching none of the
    /// seven constants plays nothing but still leaves input open.
    /// </summary>
    IEnumerator showAudio()
    {
        touchEnable = true;
        switch (choosesCharacterId)
        {
            case tortoise_characterMode3.AU_SHI:
                choosesCharacterId = tortoise_characterMode3.AU_SHI;
                PlayCustomAudio(au_shi, false);
                yield return new WaitForSeconds(au_shi.length);
                break;
            case tortoise_characterMode3.AU_SI:
                choosesCharacterId = tortoise_characterMode3.AU_SI;
                PlayCustomAudio(au_si, false);
                yield return new WaitForSeconds(au_si.length);
                break;
            case tortoise_characterMode3.AU_ZI:
                choosesCharacterId = tortoise_characterMode3.AU_ZI;
                PlayCustomAudio(au_zi, false);
                yield return new WaitForSeconds(au_zi.length);
                break;
            case tortoise_characterMode3.AU_ZHI:
                choosesCharacterId = tortoise_characterMode3.AU_ZHI;
                PlayCustomAudio(au_zhi, false);
                yield return new WaitForSeconds(au_zhi.length);
                break;
            case tortoise_characterMode3.AU_CI:
                choosesCharacterId = tortoise_characterMode3.AU_CI;
                PlayCustomAudio(au_ci, false);
                yield return new WaitForSeconds(au_ci.length);
                break;
            case tortoise_characterMode3.AU_CHI:
                choosesCharacterId = tortoise_characterMode3.AU_CHI;
                PlayCustomAudio(au_chi, false);
                yield return new WaitForSeconds(au_chi.length);
                break;
            case tortoise_characterMode3.AU_RI:
                choosesCharacterId = tortoise_characterMode3.AU_RI;
                PlayCustomAudio(au_ri, false);
                yield return new WaitForSeconds(au_ri.length);
                break;           
        }
    }






    /// <summary>
    /// Feedback after a correct click: a one-shot effect plus one of five praise clips chosen with
    /// Random.Range(1, 6), which gives 1 to 5. Input stays closed until newStart continues the
    /// round.
    /// </summary>
    IEnumerator chooseRight()
    {
        AudioSource.PlayClipAtPoint(audio_character_2, new Vector3(0, 0, -10), 1);
        int rightAudio = UnityEngine.Random.Range(1, 6);
        switch (rightAudio)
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
        // Runs only after the praise clip has finished, so the next prompt doesn't overlap it.
        newStart();     
    }

    /// <summary>
    /// checkLock runs first and either starts GameEnd or picks and plays the next target, reopening
    /// input. checkWrong then plays a one-shot and shows again every bubble hidden by a wrong
    /// click, on the final round too.
    /// </summary>
    void newStart()
    {
        checkLock();
        checkWrong();
    }

    /// <summary>
    /// The wrong flag is not cleared here, so a restored bubble keeps it. A later click on it that
    /// doesn't match the target only reopens input and plays no wrong feedback.
    /// </summary>
    private void checkWrong()
    {
        AudioSource.PlayClipAtPoint(audio_character_4, new Vector3(0, 0, -10), 1);
        for(int i = 0; i < _chainList.Count; ++i)
        {
            if(_chainList[i].getWrong())
            {
                _chainList[i].show();
            }
        }
    }

    /// <summary>
    /// Wrong feedback: a one-shot effect plus one of six clips (Range(1, 7) gives 1 to 6).
    /// choosesCharacterId and chooseIndex are unchanged, so showAudio then replays the same target
    /// and reopens input.
    /// </summary>
    IEnumerator chooseWrong()
    {
        AudioSource.PlayClipAtPoint(audio_character_3, new Vector3(0, 0, -10), 1);
        int wrongAudio = UnityEngine.Random.Range(1, 7);
        switch (wrongAudio)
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
        StartCoroutine(showAudio());
    }   

    
    /// <summary>
    /// Found in Start while still active; GameEnd activates it.
    /// </summary>
    private GameObject _gameOver;
    /// <summary>
    /// Plays the closing clip and waits for its length, shows the game-over object, broadcasts
    /// "finishGames", waits a fixed 4 seconds, then sets CommonData.curGameName and loads the
    /// "Loading" scene. Input stays closed from the last right click, so no clicks are handled
    /// while this runs.
    /// </summary>
    IEnumerator GameEnd()
    {
        PlayCustomAudio(tortoise_3_end,false);
        yield return new WaitForSeconds(tortoise_3_end.length);
        _gameOver.SetActive(true);
        Messenger.Broadcast("finishGames");
        yield return new WaitForSeconds(4);
        CommonData.curGameName = "Main_Scene";
        UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");

    }

    /// <summary>
    /// Gate for Update: true while a prompt has been issued and no feedback coroutine is running.
    /// </summary>
    private bool touchEnable;
    /// <summary>
    /// Set once slots 1 to 3 are all used and their two overlays have started fading, so that fade
    /// is started only once.
    /// </summary>
    private bool lockEnable;

    /// <summary>
    /// Works in two stages. When bubbles 2, 3 and 4 (slots 1 to 3) are all used, overlays 2 and 3
    /// fade to alpha 0 over one second. When all seven slots are used, overlay 1 fades the same way
    /// and GameEnd starts; otherwise the next target is chosen and prompted.
    /// </summary>
    private void checkLock()
    {
        if(_chainList[1].getUsed()  && _chainList[3].getUsed() && _chainList[2].getUsed() && !lockEnable  )
        {
            lockEnable = true;
            iTween.FadeTo(tortoise_3_chain_2, 0, 1);
            iTween.FadeTo(tortoise_3_chain_3, 0, 1);
        }
        if (_chainList[0].getUsed() && _chainList[1].getUsed() && _chainList[2].getUsed() && _chainList[3].getUsed() && _chainList[4].getUsed() && _chainList[5].getUsed() && _chainList[6].getUsed() )
        {
            if (!lockEnable)
            {
                iTween.FadeTo(tortoise_3_chain_2, 0, 1);
                iTween.FadeTo(tortoise_3_chain_3, 0, 1);
            }
            iTween.FadeTo(tortoise_3_chain_1, 0, 1);
            StartCoroutine(GameEnd());
        }
        else
        {
            // reChooseCharacter is the only path that advances chooseIndex, and it runs only after
            // a right answer.
            reChooseCharacter();
        }
    }

    /// <summary>
    /// Type of the current target slot; Update compares the clicked slot's type against it.
    /// </summary>
    private int choosesCharacterId;
    /// <summary>
    /// Index of the current target slot; reChooseCharacter can push it past 6, so it is reduced
    /// modulo the list count there.
    /// </summary>
    private int chooseIndex;

    /// <summary>
    /// Handles at most one click per frame, and only while touchEnable is set. Casts a ray from the
    /// main camera through the mouse position and matches the hit object's name to a bubble;
    /// Physics.Raycast only hits 3D colliders. Clicks on used bubbles or on other objects change
    /// nothing and leave input open.
    /// </summary>
    void Update()
    {
        if(touchEnable && Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit))
            {
                // Each bubble branch has the same three outcomes. A matching type marks the slot
                // used and plays praise; a bubble already flagged wrong just reopens input;
                // otherwise the bubble is flagged wrong, hidden and wrong feedback plays.
                if (hit.collider.gameObject.name == "tortoise_3_bubble_1" && !_chainList[0].getUsed())
                {
                    Debug.Log(" " + _chainList[0].getType() + " " + choosesCharacterId);
                    // Input closes before any outcome, so a second click can't start another
                    // feedback coroutine; each outcome either reopens it here or leaves that to
                    // its coroutine.
                    touchEnable = false;
                    if (_chainList[0].getType() == choosesCharacterId && !_chainList[0].getUsed())
                    {
                        _chainList[0].right();
                        _chainList[0].setUsed(true);

                        StartCoroutine(chooseRight());
                    }
                    else if (_chainList[0].getWrong())
                    {
                        // Nothing plays on this path, so input has to be reopened here or the
                        // round would stay blocked.
                        touchEnable = true;
                    }
                    else
                    {
                        _chainList[0].setWrong(true);
                        _chainList[0].hide();
                        StartCoroutine(chooseWrong());
                    }
                }
                else if (hit.collider.gameObject.name == "tortoise_3_bubble_2" && !_chainList[1].getUsed())
                {
                    touchEnable = false;

                    Debug.Log(" " + _chainList[1].getType() + " " + choosesCharacterId);
                    if (_chainList[1].getType() == choosesCharacterId)
                    {
                        _chainList[1].right();
                        _chainList[1].setUsed(true);
                        StartCoroutine(chooseRight());
                    }
                    else if (_chainList[1].getWrong())
                    {
                        touchEnable = true;
                    }

                    else
                    {
                        _chainList[1].setWrong(true);
                        _chainList[1].hide();
                        StartCoroutine(chooseWrong());
                    }
                }
                else if (hit.collider.gameObject.name == "tortoise_3_bubble_3" && !_chainList[2].getUsed())
                {
                    touchEnable = false;
                    Debug.Log(" " + _chainList[2].getType() + " " + choosesCharacterId);
                    if (_chainList[2].getType() == choosesCharacterId)
                    {
                        _chainList[2].right();
                        _chainList[2].setUsed(true);
                        StartCoroutine(chooseRight());
                    }
                    else if (_chainList[2].getWrong())
                    {
                        touchEnable = true;
                    }
                    else
                    {
                        _chainList[2].setWrong(true);
                        _chainList[2].hide();
                        StartCoroutine(chooseWrong());
                    }
                }
                else if (hit.collider.gameObject.name == "tortoise_3_bubble_4" && !_chainList[3].getUsed())
                {
                    touchEnable = false;
                    Debug.Log(" " + _chainList[3].getType() + " " + choosesCharacterId);
                    if (_chainList[3].getType() == choosesCharacterId)
                    {
                        _chainList[3].right();
                        _chainList[3].setUsed(true);
                        StartCoroutine(chooseRight());
                    }
                    else if (_chainList[3].getWrong())
                    {
                        touchEnable = true;
                    }
                    else
                    {
                        _chainList[3].setWrong(true);
                        _chainList[3].hide();
                        StartCoroutine(chooseWrong());
                    }
                }

                else if (hit.collider.gameObject.name == "tortoise_3_bubble_5" && !_chainList[4].getUsed())
                {
                    touchEnable = false;

                    Debug.Log(" " + _chainList[4].getType() + " " + choosesCharacterId);
                    if (_chainList[4].getType() == choosesCharacterId)
                    {
                        _chainList[4].right();
                        _chainList[4].setUsed(true);

                        StartCoroutine(chooseRight());
                    }
                    else if (_chainList[4].getWrong())
                    {
                        touchEnable = true;
                    }
                    else
                    {
                        _chainList[4].setWrong(true);
                        _chainList[4].hide();
                        StartCoroutine(chooseWrong());
                    }
                }
                else if (hit.collider.gameObject.name == "tortoise_3_bubble_6" && !_chainList[5].getUsed())
                {
                    touchEnable = false;

                    Debug.Log(" " + _chainList[5].getType() + " " + choosesCharacterId);
                    if (_chainList[5].getType() == choosesCharacterId)
                    {
                        _chainList[5].right();
                        _chainList[5].setUsed(true);
                        StartCoroutine(chooseRight());
                    }
                    else if (_chainList[5].getWrong())
                    {
                        touchEnable = true;
                    }

                    else
                    {
                        _chainList[5].setWrong(true);
                        _chainList[5].hide();
                        StartCoroutine(chooseWrong());
                    }
                }
                else if (hit.collider.gameObject.name == "tortoise_3_bubble_7" && !_chainList[6].getUsed())
                {
                    touchEnable = false;
                    Debug.Log(" " + _chainList[6].getType() + " " + choosesCharacterId);
                    if (_chainList[6].getType() == choosesCharacterId)
                    {
                        _chainList[6].right();
                        _chainList[6].setUsed(true);
                        StartCoroutine(chooseRight());
                    }
                    else if (_chainList[6].getWrong())
                    {
                        touchEnable = true;
                    }
                    else
                    {
                        _chainList[6].setWrong(true);
                        _chainList[6].hide();
                        StartCoroutine(chooseWrong());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Overlays faded by checkLock: 2 and 3 once slots 1 to 3 are used, 1 when all slots are used.
    /// </summary>
    private GameObject tortoise_3_chain_1;
    private GameObject tortoise_3_chain_2;
    private GameObject tortoise_3_chain_3;


    /// <summary>
    /// Plays on the shared foreground source, cutting off any clip it was playing; loop is set
    /// after Play and applies to this playback. Nothing here reports completion, so callers wait
    /// for clip.length themselves.
    /// </summary>
    void PlayCustomAudio(AudioClip clip, bool isLoop)
    {
        audioPlayer.clip = clip;
        audioPlayer.Play();
        audioPlayer.loop = isLoop;
    }

    /// <summary>
    /// Same steps on the background source; Start calls it with loop on, so the background clip
    /// repeats for the whole round.
    /// </summary>
    void PlayCustomBgAudio(AudioClip clip, bool isLoop)
    {
        audioPlayerBg.clip = clip;
        audioPlayerBg.Play();
        audioPlayerBg.loop = isLoop;
    }
}
