/*
 * Runs a listening round in which four animated animals walk back and forth, a voice clip names
 * one of them, and tapping an animal turns a cannon toward it and sends the wang object flying to
 * it. Start collects the scene objects. game_start plays an intro while showAnimal sends the
 * animals out, and iTween completion callbacks into iTweenOncomplete then keep each animal moving
 * between two waypoints. Update turns a press on an animal into a DaPaoAction coroutine, which
 * aims with angle_360 and compares the tap with targetName. A correct tap parks the animal in the
 * next finish slot and calls chooseAnimal; a wrong tap plays a cue and lets the animal walk on.
 * Two flags are shared: working blocks taps during the intro and each shot, and audioWorking stops
 * showVoice from starting the prompt over other audio; after four correct taps gameEnd lines the
 * animals up and loads a scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DragonBones;
using UnityEngine.UI;

public class english_level2_scene_2 : MonoBehaviour
{
    /// <summary>
    /// Walking waypoints: after its first leg, dog and duck move between _pos1 and _pos3, and cat
    /// and pig move between _pos2 and _pos4, as set by the command chain in iTweenOncomplete.
    /// </summary>
    private Vector3 _pos1;
    private Vector3 _pos2;
    private Vector3 _pos3;
    private Vector3 _pos4;

    private UnityArmatureComponent dog;
    private UnityArmatureComponent cat;
    private UnityArmatureComponent pig;
    private UnityArmatureComponent duck;
    private UnityArmatureComponent dapao;
    private UnityArmatureComponent wang;
    /// <summary>
    /// The animal last accepted by Update; DaPaoAction plays its reactions on this armature, while
    /// position, direction and collider come from the hit object.
    /// </summary>
    private UnityArmatureComponent target;

    private AudioClip _game_audio;

    /// <summary>
    /// Keyed by animal name; only showAnimal reads it, to map each animal to its first command
    /// string.
    /// </summary>
    private Dictionary<string, UnityArmatureComponent> animalDic;
    /// <summary>
    /// True while the primary button is held; cleared as soon as a tap on an animal is accepted, so
    /// one press starts at most one shot.
    /// </summary>
    private bool isTouched = false;
    private float dapao_angles;

    /// <summary>
    /// Position of the tapped animal at aim time; the wang object flies to this spot.
    /// </summary>
    private Vector3 animalPos;

    /// <summary>
    /// Keys 0 to 3 follow the same animal order as the switch in chooseAnimal, so
    /// voiceList[chooseVoice] is always the prompt for targetName.
    /// </summary>
    private Dictionary<int, string> voiceList;
    private int chooseVoice;
    private AudioSource AudioPlayer;
    /// <summary>
    /// Four parking slots, Pos_5 to Pos_8, filled in order as finishIndex counts correct taps.
    /// </summary>
    private List<Vector3> finishList;
    private int finishIndex;
    private string targetName;
    /// <summary>
    /// While true, showVoice does nothing; this keeps the prompt from playing over intro, prompt or
    /// wrong-answer audio.
    /// </summary>
    private bool audioWorking;
    /// <summary>
    /// While true, Update ignores taps; set during the intro and for the whole of each DaPaoAction.
    /// </summary>
    private bool working;

    /// <summary>
    /// Resting place of the wang object, restored after every shot.
    /// </summary>
    private Vector3 WangPos;

    // Use this for initialization
    private void Start()
    {
        // Taps stay blocked until game_start's intro has finished.
        working = true;
        // This must be set before chooseAnimal: showVoice runs up to its first yield at once, and
        // with the flag true it skips playback instead of reading voiceList, which is still null
        // here.
        audioWorking = true;             //音频播放标识
        finishIndex = 0;
        // The integer Random.Range excludes its upper bound, so this gives 0 to 3; chooseAnimal
        // increments first, so a roll of 3 becomes 0 and the first prompt is dog.
        chooseVoice = UnityEngine.Random.Range(0, 4);
        chooseAnimal();
        voiceList = new Dictionary<int, string>();
        animalDic = new Dictionary<string, UnityArmatureComponent>();
        finishList = new List<Vector3>();
        dog = GameObject.Find("dog").GetComponent<UnityArmatureComponent>();
        cat = GameObject.Find("cat").GetComponent<UnityArmatureComponent>();
        pig = GameObject.Find("pig").GetComponent<UnityArmatureComponent>();
        duck = GameObject.Find("duck").GetComponent<UnityArmatureComponent>();
        dapao = GameObject.Find("dapao").GetComponent<UnityArmatureComponent>();
        wang = GameObject.Find("wang").GetComponent<UnityArmatureComponent>();
        WangPos = wang.gameObject.transform.position;
        // A scale of 0.01 makes the wang object practically invisible until DaPaoAction enlarges
        // it for a shot.
        wang.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
        // Lets the cannon go back to its idle animation after each firing animation ends.
        dapao.AddEventListener(EventObject.COMPLETE, dapaoAnimationEventHandler);
        animalDic.Add("dog", dog);
        animalDic.Add("duck", duck);
        animalDic.Add("pig", pig);
        animalDic.Add("cat", cat);
        // The collider names in OnTriggerEnter2D are also matched against these path strings.
        voiceList.Add(0, "Audios/english_level2_scene_2/dog.mp3");
        voiceList.Add(1, "Audios/english_level2_scene_2/duck.mp3");
        voiceList.Add(2, "Audios/english_level2_scene_2/pig.mp3");
        voiceList.Add(3, "Audios/english_level2_scene_2/cat.mp3");
        _pos1 = GameObject.Find("Pos_1").transform.position;
        _pos2 = GameObject.Find("Pos_2").transform.position;
        _pos3 = GameObject.Find("Pos_3").transform.position;
        _pos4 = GameObject.Find("Pos_4").transform.position;
        finishList.Add(GameObject.Find("Pos_5").transform.position);
        finishList.Add(GameObject.Find("Pos_6").transform.position);
        finishList.Add(GameObject.Find("Pos_7").transform.position);
        finishList.Add(GameObject.Find("Pos_8").transform.position);
        AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioSource>();
        // Started last, once every lookup above has filled its field.
        StartCoroutine(game_start());
    }

    //选择音频对应动物
    private void chooseAnimal()
    {
        // Increment then modulo 4 steps dog, duck, pig, cat, dog from the random start, so four
        // consecutive picks name each animal once, matching the four finish slots.
        chooseVoice = (++chooseVoice) % 4;
        switch (chooseVoice)
        {
            case 0:
                targetName = "dog";
                break;
            case 1:
                targetName = "duck";
                break;
            case 2:
                targetName = "pig";
                break;
            case 3:
                targetName = "cat";
                break;
        }
        // The prompt only plays if audioWorking is false at this moment.
        StartCoroutine(showVoice());
    }

    //播放选择的动物音频
    private IEnumerator showVoice()
    {
        // Acts as a lock: the flag stays true for the clip's full length, so repeated calls from
        // triggers or a new prompt do not restart a clip that is already playing.
        if (!audioWorking)
        {
            audioWorking = true;
            _game_audio = ResourcesUtil.Load<AudioClip>(voiceList[chooseVoice]);
            AudioPlayer.clip = _game_audio;
            AudioPlayer.Play();
            yield return new WaitForSeconds(_game_audio.length);
            audioWorking = false;
        }
        yield return null;
    }

    //大炮播放动画
    private void dapaoAnimationEventHandler(string type, EventObject eventObject)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                // Only the end of firing animation "2" returns the cannon to looping "1";
                // completions of other animations are ignored.
                if (eventObject.animationState.name == "2")
                {
                    dapao.animation.Play("1"); // cyclical action
                }
                break;
        }
    }

    //大炮发射音频反馈
    private void OnTriggerEnter2D(Collider2D c)
    {
        Debug.Log(c.GetComponent<Collider2D>().transform.name + "OnTriggerEnter2D");
        // The collider's name is checked against the current prompt path, e.g. a collider named
        // "dog" matches ".../dog.mp3" while dog is the target, and the prompt is replayed under
        // showVoice's lock.
        if (voiceList[chooseVoice].Contains(c.GetComponent<Collider2D>().transform.name))
        {
            StartCoroutine(showVoice());
        }
    }

    private IEnumerator game_start()
    {
        // The cannon stays hidden for the whole intro.
        dapao.gameObject.SetActive(false);
        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/scene2_begin.mp3");
        // PlayClipAtPoint uses a temporary source, not AudioPlayer, so the intro is not cut off by
        // anything else assigned to AudioPlayer.
        AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        // Started but not awaited, so the animals enter while the intro plays.
        StartCoroutine(showAnimal());
        yield return new WaitForSeconds(_game_audio.length);
        dapao.gameObject.SetActive(true);
        // The order matters: audio is unlocked first so that showVoice can play the first prompt,
        // and only then are taps allowed.
        audioWorking = false;
        StartCoroutine(showVoice());
        working = false;
        yield return null;
    }

    //进出显示动物
    private IEnumerator showAnimal()
    {
        bool randPos = false;
        foreach (var animal in animalDic)
        {
            // Flips on every animal, so the first, third and so on head for _pos1 and the others
            // for _pos2.
            randPos = !randPos;
            var commandStr = string.Empty;
            if (animal.Key.Contains("dog"))
            {
                // "1" to "4" are the commands iTweenOncomplete handles when an animal reaches its
                // _pos1 or _pos2 end.
                commandStr = "1";
            }
            else if (animal.Key.Contains("cat"))
            {
                commandStr = "2";
            }
            else if (animal.Key.Contains("duck"))
            {
                commandStr = "3";
            }
            else if (animal.Key.Contains("pig"))
            {
                commandStr = "4";
            }
            // Direction false goes with the legs toward _pos1 or _pos2, matching the "5" to "8"
            // branches of iTweenOncomplete.
            animal.Value.gameObject.GetComponent<english_level2_animalInfo>().setDirection(false);
            if (randPos)
            {
                // Speed is in units per second, so the time of the leg depends on distance; on
                // arrival iTween calls iTweenOncomplete on this object with commandStr.
                iTween.MoveTo(animal.Value.gameObject, iTween.Hash(new object[] {
                "position", _pos1,
                "easeType", iTween.EaseType.linear,
                "speed", 2.5f,
                "oncomplete", "iTweenOncomplete",
                "oncompletetarget", gameObject,
                "oncompleteparams", commandStr
            }));
            }
            else
            {
                iTween.MoveTo(animal.Value.gameObject, iTween.Hash(new object[] {
                "position", _pos2,
                "easeType", iTween.EaseType.linear,
                "speed", 2.5f,
                "oncomplete", "iTweenOncomplete",
                "oncompletetarget", gameObject,
                "oncompleteparams", commandStr
            }));
            }
            // Staggers the entrances one second apart.
            yield return new WaitForSeconds(1f);
        }
        yield return null;
    }

    //动物完成一次动作动画执行结果
    private void iTweenOncomplete(string command)
    {
        // Each branch starts the next leg with the paired command, so the loop never ends on its
        // own: dog 1→5→1, cat 2→6→2, duck 3→7→3, pig 4→8→4. Legs toward _pos3 or _pos4 use
        // animation "7" and direction true, and legs back use "1" and direction false; DaPaoAction
        // relies on this pairing when it restores an animal's walk.
        if (command.Equals("1"))
        {
            dog.animation.Play("7");
            dog.gameObject.GetComponent<english_level2_animalInfo>().setDirection(true);
            iTween.MoveTo(dog.gameObject, iTween.Hash(new object[] {
                "position", _pos3,
                "easeType", iTween.EaseType.linear,
                "speed", 2.5f,
                "oncomplete", "iTweenOncomplete",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", "5"
            }));
        }
        else if (command.Equals("2"))
        {
            cat.animation.Play("7");
            cat.gameObject.GetComponent<english_level2_animalInfo>().setDirection(true);
            iTween.MoveTo(cat.gameObject, iTween.Hash(new object[] {
                "position", _pos4,
                "easeType", iTween.EaseType.linear,
                "speed", 2.5f,
                "oncomplete", "iTweenOncomplete",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", "6"
            }));
        }
        else if (command.Equals("3"))
        {
            duck.animation.Play("7");
            duck.gameObject.GetComponent<english_level2_animalInfo>().setDirection(true);
            iTween.MoveTo(duck.gameObject, iTween.Hash(new object[] {
                "position", _pos3,
                "easeType", iTween.EaseType.linear,
                "speed", 2.5f,
                "oncomplete", "iTweenOncomplete",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", "7"
            }));
        }
        else if (command.Equals("4"))
        {
            pig.animation.Play("7");
            pig.gameObject.GetComponent<english_level2_animalInfo>().setDirection(true);
            iTween.MoveTo(pig.gameObject, iTween.Hash(new object[] {
                "position", _pos4,
                "easeType", iTween.EaseType.linear,
                "speed", 2.5f,
                "oncomplete", "iTweenOncomplete",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", "8"
            }));
        }
        else if (command.Equals("5"))
        {
            dog.animation.Play("1");
            dog.gameObject.GetComponent<english_level2_animalInfo>().setDirection(false);
            iTween.MoveTo(dog.gameObject, iTween.Hash(new object[] {
                "position", _pos1,
                "easeType", iTween.EaseType.linear,
                "speed", 2.5f,
                "oncomplete", "iTweenOncomplete",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", "1"
            }));
        }
        else if (command.Equals("6"))
        {
            cat.animation.Play("1");
            cat.gameObject.GetComponent<english_level2_animalInfo>().setDirection(false);
            iTween.MoveTo(cat.gameObject, iTween.Hash(new object[] {
                "position", _pos2,
                "easeType", iTween.EaseType.linear,
                "speed", 2.5f,
                "oncomplete", "iTweenOncomplete",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", "2"
            }));
        }
        else if (command.Equals("7"))
        {
            duck.animation.Play("1");
            duck.gameObject.GetComponent<english_level2_animalInfo>().setDirection(false);
            iTween.MoveTo(duck.gameObject, iTween.Hash(new object[] {
                "position", _pos1,
                "easeType", iTween.EaseType.linear,
                "speed", 2.5f,
                "oncomplete", "iTweenOncomplete",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", "3"
            }));
        }
        else if (command.Equals("8"))
        {
            pig.animation.Play("1");
            pig.gameObject.GetComponent<english_level2_animalInfo>().setDirection(false);
            iTween.MoveTo(pig.gameObject, iTween.Hash(new object[] {
                "position", _pos2,
                "easeType", iTween.EaseType.linear,
                "speed", 2.5f,
                "oncomplete", "iTweenOncomplete",
                "oncompletetarget", this.gameObject,
                "oncompleteparams", "4"
            }));
        }
    }

    //计算夹角
    private float cal_hook_angle(Vector3 from_, Vector3 to_)
    {
        // The vector points from to_ back to from_.
        var a = from_ - to_;
        // Vector3.Angle is unsigned, 0 to 180, so it gives no turning direction; the value is also
        // kept in dapao_angles.
        dapao_angles = Vector3.Angle(transform.forward, a);
        Debug.Log("" + dapao_angles);
        return dapao_angles;
    }

    //计算360度夹角
    float angle_360(Vector3 from_, Vector3 to_)
    {
        float cos, angle, radian;
        float v1;
        float v2;
        // Called with the cannon first, so v1 and v2 point from the animal to the cannon; only x
        // and y are used.
        v1 = from_.x - to_.x;
        v2 = from_.y - to_.y;
        //根据AB坐标求cosB
        cos = v1 / Mathf.Sqrt(Mathf.Pow(v1, 2) + Mathf.Pow(v2, 2));
        //求出弧度
        radian = Mathf.Acos(cos);
        //将弧度转换为角度。
        angle = 180 / (Mathf.PI / radian);
        // The sign of v2 extends the range to −180 to 180.
        if (v2 < 0)
        {
            angle = -angle;
        }
        else if (v2 == 0 && v1 < 0)
        {
            angle = 180f;
        }
        // The 90-degree offset makes a point straight above give 0: for a cannon at (0,0) and an
        // animal at (0,2), v1 = 0 and v2 = −2, so cos = 0, the angle is 90, it is negated to −90
        // and becomes 0. An animal at (2,0) gives 180 + 90 = 270.
        angle = 90 + angle;
        return angle;
    }

    //大炮转圈圈
    private IEnumerator DaPaoAction(GameObject _obj, string animalName)
    {
        working = true;
        // Plays a reaction that matches the way the animal was walking.
        if (_obj.GetComponent<english_level2_animalInfo>().getDirection())
        {
            target.animation.Play("13");
        }
        else
        {
            target.animation.Play("12");
        }
        float _angle = angle_360(dapao.gameObject.transform.position, _obj.transform.position);
        // The half-second turn finishes inside the one-second wait below.
        iTween.RotateTo(dapao.gameObject, iTween.Hash("x", 0, "y", 0, "z", _angle, "easeType", iTween.EaseType.linear, "time", 0.5f));

        animalPos = _obj.transform.position;
        yield return new WaitForSeconds(1f);
        // The handler on the cannon switches back to "1" when this ends.
        dapao.animation.Play("2");

        // All clips share AudioPlayer, so each new clip replaces the one before: wang_1 plays for
        // 0.2 s before wang_2 replaces it, and wang_1 also ends the yun clip from touchAudio.
        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/wang_1.mp3");
        AudioPlayer.clip = _game_audio;
        AudioPlayer.Play();
        yield return new WaitForSeconds(0.2f);

        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/wang_2.mp3");
        AudioPlayer.clip = _game_audio;
        AudioPlayer.Play();

        // Shown at 0.8 scale and sent to the snapshot position in 0.1 s, the same time as the wait
        // below.
        wang.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
        iTween.MoveTo(wang.gameObject, iTween.Hash(new object[] {
                "position", animalPos,
                "easeType", iTween.EaseType.linear,
                "time", 0.1f
            }));
        yield return new WaitForSeconds(0.1f);
        //作为目标动物，让他有具体动作
        if (targetName == animalName)
        {
            // With its collider off, Update's OverlapPointAll no longer finds this animal, so it
            // cannot be hit again.
            _obj.GetComponent<CircleCollider2D>().enabled = false;
            if (_obj.GetComponent<english_level2_animalInfo>().getDirection())
            {
                wang.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                target.animation.Play("9");
            }
            else
            {
                wang.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                target.animation.Play("4");
            }
            // The cannon swings back to z = 0 in 0.1 s.
            iTween.RotateTo(dapao.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "easeType", iTween.EaseType.linear, "time", 0.1f));

            yield return new WaitForSeconds(0.1f);
            wang.transform.position = WangPos; //狗头返回

            // Each animal plays its sound and then its second clip, and each wait covers a full
            // clip length.
            if (animalName.Contains("dog"))
            {
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/dog_wang.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
                yield return new WaitForSeconds(_game_audio.length);
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/dog_1.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
                yield return new WaitForSeconds(_game_audio.length);
            }
            else if (animalName.Contains("cat"))
            {
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/cat_miao.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
                yield return new WaitForSeconds(_game_audio.length);
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/cat_1.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
                yield return new WaitForSeconds(_game_audio.length);
            }
            else if (animalName.Contains("duck"))
            {
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/duck_gaga.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
                yield return new WaitForSeconds(_game_audio.length);
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/duck_1.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
                yield return new WaitForSeconds(_game_audio.length);
            }
            else if (animalName.Contains("pig"))
            {
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/pig_hengheng.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
                yield return new WaitForSeconds(_game_audio.length);
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/pig_1.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
                yield return new WaitForSeconds(_game_audio.length);
            }
            // Moves the animal over one second to the slot for this count and shrinks it.
            iTween.MoveTo(target.gameObject, finishList[finishIndex], 1.0f);
            iTween.ScaleTo(target.gameObject, new Vector3(0.25f, 0.25f, 0.25f), 1.0f);
            // E.g. the fourth correct tap raises finishIndex to 4; the 1.2 s wait lets the
            // one-second move finish before gameEnd.
            finishIndex++;
            if (finishIndex >= 4)
            {
                yield return new WaitForSeconds(1.2f);
                StartCoroutine(gameEnd());
            }
            else
            {
                // Picks the next animal in the cycle and plays its prompt, since audioWorking is
                // false on this path.
                chooseAnimal();
            }
            
        }
        
        //非目标动物的话，提示错误
        else
        {
            // Wrong animal: play a rejection reaction, then let it walk on.
            if (_obj.GetComponent<english_level2_animalInfo>().getDirection())
            {
                wang.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                target.animation.Play("10");
            }
            else
            {
                wang.transform.localScale = new Vector3(0.01f, 0.01f, 0.01f);
                target.animation.Play("8");
            }
            iTween.RotateTo(dapao.gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "easeType", iTween.EaseType.linear, "time", 0.1f));
            yield return new WaitForSeconds(0.1f);
            wang.transform.position = WangPos; //狗头返回
            // Locks the prompt so a trigger hit cannot start it over the wrong cue.
            audioWorking = true;
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/wrong.mp3");
            AudioPlayer.clip = _game_audio;
            AudioPlayer.Play();
            yield return new WaitForSeconds(0.5f);
            if (_obj.GetComponent<english_level2_animalInfo>().getDirection())
            {
                // Restores the walking animation that matches the leg the animal was on.
                target.animation.Play("7");
            }
            else
            {
                target.animation.Play("1");
            }
            // Undoes the Pause from Update so the animal continues its current leg.
            iTween.Resume(_obj);
            // Together with the 0.5 s wait above, this holds the lock for the clip's full length.
            yield return new WaitForSeconds(_game_audio.length - 0.5f);
            audioWorking = false;
        }
        // Reached on both paths, including after gameEnd has been started.
        working = false;
        yield return null;
    }

    private IEnumerator gameEnd()
    {
        // Hides the cannon and places all four animals at fixed spots at half scale.
        dapao.gameObject.SetActive(false);
        dog.gameObject.transform.position = new Vector3(-1f, -1.5f, 0);
        cat.gameObject.transform.position = new Vector3(-2.5f, -2.5f, 0);
        pig.gameObject.transform.position = new Vector3(1.5f, -2f, 0);
        duck.gameObject.transform.position = new Vector3(0, -2.5f, 0);

        dog.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        cat.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        pig.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        duck.gameObject.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);

        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/5.mp3");
        AudioPlayer.clip = _game_audio;
        AudioPlayer.Play();
        yield return new WaitForSeconds(_game_audio.length);

        // Loads the scene after the closing clip has finished.
        LevelSceneHelper.LoadScene("englis_level2_scene_2", true);
        yield return null;
    }

    private IEnumerator touchAudio()
    {
        // Plays on the shared AudioPlayer, so DaPaoAction's first clip a second later replaces it.
        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/yun.mp3");
        AudioPlayer.clip = _game_audio;
        AudioPlayer.Play();
        yield return new WaitForSeconds(_game_audio.length);
    }

    private void Update()
    {
        // Down sets and up clears, so isTouched stays true while the button is held.
        if (Input.GetMouseButtonDown(0))
        {
            isTouched = true;
        }
        if (Input.GetMouseButtonUp(0))
        {
            isTouched = false;
        }
        // Checked every frame while the button is held, so a press that starts on empty space and
        // slides onto an animal still counts.
        if (isTouched)
        {
            // OverlapPointAll returns every 2D collider under the pointer.
            var results = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (results.Length > 0)
            {
                foreach (var o in results)
                {
                    // isTouched is read again because accepting a hit clears it, so only the first
                    // matching collider of a press is handled.
                    if (isTouched && !working)
                    {
                        //触发大炮 先转圈
                        if (o.gameObject.name.Contains("pig"))
                        {
                            isTouched = false;
                            target = pig;
                            // Pausing holds the animal still while the cannon aims; the
                            // wrong-answer path resumes it.
                            iTween.Pause(pig.gameObject);
                            StartCoroutine(touchAudio());
                            StartCoroutine(DaPaoAction(o.gameObject, "pig"));
                        }
                        else if (o.gameObject.name.Contains("dog"))
                        {
                            isTouched = false;
                            iTween.Pause(dog.gameObject);
                            target = dog;
                            StartCoroutine(touchAudio());
                            StartCoroutine(DaPaoAction(o.gameObject, "dog"));
                        }
                        else if (o.gameObject.name.Contains("cat"))
                        {
                            isTouched = false;
                            iTween.Pause(cat.gameObject);
                            target = cat;
                            StartCoroutine(touchAudio());
                            StartCoroutine(DaPaoAction(o.gameObject, "cat"));
                        }
                        else if (o.gameObject.name.Contains("duck"))
                        {
                            isTouched = false;
                            iTween.Pause(duck.gameObject);
                            target = duck;
                            StartCoroutine(touchAudio());
                            StartCoroutine(DaPaoAction(o.gameObject, "duck"));
                        }
                    }
                }
            }
        }
    }
}
