/*
 * Runs a listening game: one of seven sounds (tagged sh, ch, zh, z, c, r, s in the code) plays,
 * and the player clicks the matching character. Start reads scene parameters and assets, saves the
 * characters' positions, rearranges them by a layout index and starts Coversation, which plays the
 * intro when SceneStep is 1 and judges a click when it is 2. Update turns a click into flags,
 * AudioControl sets the flag for the sound it plays, and Coversation compares the two before
 * starting LanbetroYes or LanbetroNo, which both restart AudioControl. Shared float fields carry
 * all state between these coroutines, and ClickControl blocks clicks while feedback plays.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using LitJson;

public class GameFire : ILMonoBehaviour
{
    public float SceneNumber;
    /// <summary>
    /// Selects the Coversation phase: 1 runs the intro and then switches to 2, and 2 judges the
    /// latest click. Any other value makes Coversation do nothing.
    /// </summary>
    public float SceneStep;
    public float delayTime;
    /// <summary>
    /// Layout index from 1 to 4. It picks both the position arrangement in Start and the sound
    /// order in AudioControl, so the two always stay matched.
    /// </summary>
    public float randomNumber;
    /// <summary>
    /// Passed to AudioControl, whose parameter of the same name hides this field, so assignments
    /// inside AudioControl never change it.
    /// </summary>
    public float randomAudio;

    /// <summary>
    /// Number of correct answers so far and the index into aud for the next sound. When it reaches
    /// 7, AudioControl ends the game.
    /// </summary>
    public float finishNumber;
    public float randomNumbers;

    public float welldoneNumber;
    public float mistakeNumber;

    /// <summary>
    /// Set to 1 by AudioControl for the sound it is playing. It pairs with the matching
    /// incorrectClick field below.
    /// </summary>
    public float shcorrectClick;
    public float chcorrectClick;
    public float zhcorrectClick;
    public float zcorrectClick;
    public float ccorrectClick;
    public float rcorrectClick;
    public float scorrectClick;

    /// <summary>
    /// Set to 1 when the matching character is clicked, whether or not that click was right. Per
    /// sound, correct plus incorrect is 2 when the playing sound's character was clicked, 1 when
    /// only one of the two is set, and 0 otherwise. ReseChect clears both sets.
    /// </summary>
    public float shincorrectClick;
    public float chincorrectClick;
    public float zhincorrectClick;
    public float zincorrectClick;
    public float cincorrectClick;
    public float rincorrectClick;
    public float sincorrectClick;

    public float shClickControl;
    public float chClickControl;
    public float zhClickControl;
    public float zClickControl;
    public float rClickControl;
    public float cClickControl;
    public float sClickControl;

    public float xClickNumber;
    public float jClickNumber;
    public float qClickNumber;
    public float gClickNumber;
    public float kClickNumber;
    public float hClickNumber;

    /// <summary>
    /// Global click gate. Coversation sets it to 0, and AudioControl sets it back to 1 one second
    /// after a sound starts.
    /// </summary>
    public float ClickControl;
    /// <summary>
    /// Per-character click gates. A click sets the gate to 0, ResetControl sets them all to 1 after
    /// the intro, and appearCharacter reopens one after a mistake.
    /// </summary>
    public float c1Control;
    public float c2Control;
    public float c3Control;
    public float c4Control;
    public float c5Control;
    public float c6Control;
    public float c7Control;
    public float c8Control;
    public float c9Control;

    public float c1Welldone;
    public float c2Welldone;
    public float c3Welldone;
    public float c4Welldone;
    public float c5Welldone;
    public float c6Welldone;
    public float c7Welldone;
    public float c8Welldone;

    /// <summary>
    /// Set by a wrong click. appearCharacter replays the entry animation for each set flag, clears
    /// it and reopens that character's gate.
    /// </summary>
    public float c1Mistake;
    public float c2Mistake;
    public float c3Mistake;
    public float c4Mistake;
    public float c5Mistake;
    public float c6Mistake;
    public float c7Mistake;
    public float c8Mistake;
    public float c9Mistake;

    public float c1Mistakes;
    public float c2Mistakes;
    public float c3Mistakes;
    public float c4Mistakes;
    public float c5Mistakes;
    public float c6Mistakes;
    public float c7Mistakes;
    public float c8Mistakes;
    public float c9Mistakes;
    public float cMistake;
    /// <summary>
    /// Chooses which pair of animations disappearAction plays: 1 for ch and zh, 2 for z, c and r, 3
    /// for sh and s.
    /// </summary>
    public float Henji;


    /// <summary>
    /// Parent object whose children named character1 to character17 fill goes.
    /// </summary>
    public GameObject character;
    /// <summary>
    /// Slot i holds child "character(i+1)". Slots 0–6 are clickable, 7–13 are their partners (slot
    /// i pairs with i+7), and slots 14 and 15 play the answer feedback.
    /// </summary>
    GameObject[] goes;

    /// <summary>
    /// Each holds an AudioSource for one sound. AudioControl plays one of them, and Coversation
    /// stops all seven before giving feedback.
    /// </summary>
    public GameObject Audio_c;
    public GameObject Audio_ch;
    public GameObject Audio_r;
    public GameObject Audio_s;
    public GameObject Audio_z;
    public GameObject Audio_sh;
    public GameObject Audio_zh;

    /// <summary>
    /// LanbetroSay opens the intro; LanbetroSay_3 plays once finishNumber reaches 7.
    /// </summary>
    public AudioClip LanbetroSay;
    public AudioClip LanbetroSay_3;

    public AudioClip welldone1;
    public AudioClip welldone2;
    public AudioClip welldone3;
    public AudioClip welldone4;
    public AudioClip welldone5;

    public AudioClip mistake1;
    public AudioClip mistake2;
    public AudioClip mistake3;
    public AudioClip mistake4;
    public AudioClip mistake5;
    public AudioClip mistake6;

    public AudioClip rain1;
    public AudioClip charactercx;
    public AudioClip characterdd3;
    public AudioClip characterdc3;

    /// <summary>
    /// Local positions the characters had before the layout was applied. The layout arrays in Start
    /// read from these.
    /// </summary>
    Vector3[] posOld;
    /// <summary>
    /// Sound order for the current layout: aud[n] is the sound code played after n correct answers.
    /// </summary>
    public int[] aud;
    private GameObject _gameOver;

    // Use this for initialization
    void Start()
    {
        // GameObject.Find only returns active objects, so this object must be active in the scene
        // at load. It stays hidden until the game ends.
        _gameOver = GameObject.Find("GameOver_new_1");
        _gameOver.SetActive(false);
        // Only the first 17 slots of goes and posOld are filled, by FindAllCharacters.
        goes = new GameObject[22];
        posOld = new Vector3[24];

        aud = new int[9];


        character = GameObject.Find("character").gameObject;
        // Scene parameters read by name; the inspector fields are overwritten by these reads.
        SceneNumber = GetFloatParam("SceneNumber", 0);
        SceneStep = GetFloatParam("SceneStep", 0);
        delayTime = GetFloatParam("delayTime", 0);
        randomNumber = GetFloatParam("randomNumber", 0);
        randomAudio = GetFloatParam("randomAudio", 0);
        finishNumber = GetFloatParam("finishNumber", 0);

        charactercx = GetObjectParam<AudioClip>("charactercx");
        characterdd3 = GetObjectParam<AudioClip>("characterdd3");
        characterdc3 = GetObjectParam<AudioClip>("characterdc3");
        rain1 = GetObjectParam<AudioClip>("rain1");

        welldone1 = GetObjectParam<AudioClip>("welldone1");
        welldone2 = GetObjectParam<AudioClip>("welldone2");
        welldone3 = GetObjectParam<AudioClip>("welldone3");
        welldone4 = GetObjectParam<AudioClip>("welldone4");
        welldone5 = GetObjectParam<AudioClip>("welldone5");

        mistake1 = GetObjectParam<AudioClip>("mistake1");
        mistake2 = GetObjectParam<AudioClip>("mistake2");
        mistake3 = GetObjectParam<AudioClip>("mistake3");
        mistake4 = GetObjectParam<AudioClip>("mistake4");
        mistake5 = GetObjectParam<AudioClip>("mistake5");
        mistake6 = GetObjectParam<AudioClip>("mistake6");

        LanbetroSay = GetObjectParam<AudioClip>("LanbetroSay");
        LanbetroSay_3 = GetObjectParam<AudioClip>("LanbetroSay_3");

        Audio_c = GetObjectParam<GameObject>("Audio_c");
        Audio_ch = GetObjectParam<GameObject>("Audio_ch");
        Audio_r = GetObjectParam<GameObject>("Audio_r");
        Audio_s = GetObjectParam<GameObject>("Audio_s");
        Audio_sh = GetObjectParam<GameObject>("Audio_sh");
        Audio_zh = GetObjectParam<GameObject>("Audio_zh");
        Audio_z = GetObjectParam<GameObject>("Audio_z");

        // The int overload of Range excludes the upper bound, so this yields 1 to 4.
        randomNumber = UnityEngine.Random.Range(1, 5);
        // Must run before the layout below, because the layout arrays copy from posOld.
        FindAllCharacters();
        // The draw above is replaced here, so layout 4 and its sound order in AudioControl are the
        // ones used.
        randomNumber = 4;

        if (randomNumber == 1)
        {
            // Layout 1 keeps every character where it started.
            Vector3[] po = new Vector3[]{posOld[0],posOld[1],posOld[2],posOld[3],posOld[4],posOld[5],posOld[6],
                posOld[7],posOld[8],posOld[9],posOld[10],posOld[11],posOld[12],posOld[13]};
            for (int i = 0; i < 14; i++)
            {
                goes[i].transform.localPosition = po[i];
            }
        }
        else if (randomNumber == 2)
        {
            // Each layout applies the same permutation to slots 0–6 and to 7–13, offset by 7, so a
            // clickable character and its partner keep the same column.
            Vector3[] po = new Vector3[]{posOld[6],posOld[5],posOld[4],posOld[3],posOld[2],posOld[1],posOld[0],
                                        posOld[13],posOld[12],posOld[11],posOld[10],posOld[9],posOld[8],posOld[7]};
            for (int i = 0; i < 14; i++)
            {
                goes[i].transform.localPosition = po[i];
            };
        }
        else if (randomNumber == 3)
        {
            Vector3[] po = new Vector3[]{posOld[0],posOld[6],posOld[2],posOld[5],posOld[4],posOld[3],posOld[1],
                                         posOld[7],posOld[13],posOld[9],posOld[12],posOld[11],posOld[10],posOld[8]};
            for (int i = 0; i < 14; i++)
            {
                goes[i].transform.localPosition = po[i];
            }
        }
        else if (randomNumber == 4)
        {
            // Layout 4 example: goes[0] moves to posOld[5] and its partner goes[7] moves to
            // posOld[12], the same column in the second row.
            Vector3[] po = new Vector3[]{posOld[5],posOld[6],posOld[0],posOld[1],posOld[2],posOld[3],posOld[4],
                                        posOld[12],posOld[13],posOld[7],posOld[8],posOld[9],posOld[10],posOld[11]};
            for (int i = 0; i < 14; i++)
            {
                goes[i].transform.localPosition = po[i];
            }
        };

        // Zero scale hides the clickable characters until the intro sets their scale back to 1.
        for (int i = 0; i < 7; i++)
        {
            goes[i].transform.localScale = new Vector3(0, 0, 0);
        }

        // Whether this does anything depends on the SceneStep parameter read above.
        StartCoroutine(Coversation());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Clicks count only while ClickControl is 1, which AudioControl sets once a sound has
            // been playing for a second.
            if (ClickControl == 1)
            {
                Ray ray;
                RaycastHit hit;
                // This 3D raycast needs colliders on the character objects.
                ray = Camera.main.ScreenPointToRay(Input.mousePosition);

                // character1 to character7 stand for sh, ch, zh, z, c, r, s. Each branch sets the
                // click flag, closes that character's gate, plays its clicked animation and starts
                // Coversation to judge the click.
                if (Physics.Raycast(ray, out hit))
                {
                    if (hit.collider.gameObject.name == "character1" && c1Control == 1)  //sh
                    {
                        shincorrectClick = 1;
                        c1Control = 0;

                        goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);

                        // Example: AudioControl played sh, so shcorrectClick is 1; this click
                        // makes the sum 2, which means a right answer.
                        if (shcorrectClick + shincorrectClick == 2) //sh
                        {
                            Henji = 3;
                            // Places goes[14] 2 units above the clicked character so the feedback
                            // appears over it.
                            goes[14].transform.localPosition = new Vector3(goes[0].transform.localPosition.x, goes[0].transform.localPosition.y + 2f, 0);
                            // Animates the partner in slot i+7, which the layout kept in the same
                            // column.
                            StartCoroutine(disappearAction(goes[7]));

                        }
                        else if (shcorrectClick + shincorrectClick == 1)
                        {
                            // A sum of 1 means sh was not the sound playing. These flags make
                            // appearCharacter bring the character back after the next correct
                            // answer.
                            c1Mistake = 1;
                            cMistake = 1;
                            c1Mistakes = 1;
                        }
                        // Coversation judges only when SceneStep is 2, which the intro sets.
                        StartCoroutine(Coversation());
                    }

                    else if (hit.collider.gameObject.name == "character2" && c2Control == 1) //ch
                    {
                        chincorrectClick = 1;
                        c2Control = 0;

                        goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("7", -1);

                        if (chcorrectClick + chincorrectClick == 2) //ch
                        {
                            goes[14].transform.localPosition = new Vector3(goes[1].transform.localPosition.x, goes[1].transform.localPosition.y + 2f, 0);
                            Henji = 1;
                            StartCoroutine(disappearAction(goes[8]));

                        }
                        else if (chcorrectClick + chincorrectClick == 1)
                        {
                            c2Mistake = 1;
                            cMistake = 1;
                            c2Mistakes = 1;
                        }
                        StartCoroutine(Coversation());
                    }

                    else if (hit.collider.gameObject.name == "character3" && c3Control == 1)//zh
                    {
                        zhincorrectClick = 1;
                        c3Control = 0;

                        goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("11", -1);

                        if (zhcorrectClick + zhincorrectClick == 2)//zh
                        {
                            goes[14].transform.localPosition = new Vector3(goes[2].transform.localPosition.x, goes[2].transform.localPosition.y + 2f, 0);
                            Henji = 1;
                            StartCoroutine(disappearAction(goes[9]));

                        }
                        else if (zhcorrectClick + zhincorrectClick == 1)
                        {
                            c3Mistake = 1;
                            cMistake = 1;
                            c3Mistakes = 1;
                        }
                        StartCoroutine(Coversation());
                    }

                    else if (hit.collider.gameObject.name == "character4" && c4Control == 1)//z
                    {
                        zincorrectClick = 1;
                        c4Control = 0;

                        goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("15", -1);


                        if (zcorrectClick + zincorrectClick == 2)//z
                        {
                            goes[14].transform.localPosition = new Vector3(goes[3].transform.localPosition.x, goes[3].transform.localPosition.y + 2f, 0);
                            Henji = 2;
                            StartCoroutine(disappearAction(goes[10]));

                        }
                        else if (zcorrectClick + zincorrectClick == 1)
                        {
                            c4Mistake = 1;
                            cMistake = 1;
                            c4Mistakes = 1;
                        }
                        StartCoroutine(Coversation());
                    }

                    else if (hit.collider.gameObject.name == "character5" && c5Control == 1)//c
                    {
                        cincorrectClick = 1;
                        c5Control = 0;

                        goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("19", -1);

                        if (ccorrectClick + cincorrectClick == 2)//c
                        {
                            goes[14].transform.localPosition = new Vector3(goes[4].transform.localPosition.x, goes[4].transform.localPosition.y + 2f, 0);
                            Henji = 2;
                            StartCoroutine(disappearAction(goes[11]));

                        }
                        else if (ccorrectClick + cincorrectClick == 1)
                        {
                            c5Mistake = 1;
                            cMistake = 1;
                            c5Mistakes = 1;
                        }
                        StartCoroutine(Coversation());
                    }

                    else if (hit.collider.gameObject.name == "character6" && c6Control == 1)//r
                    {
                        rincorrectClick = 1;
                        c6Control = 0;

                        goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("23", -1);

                        if (rcorrectClick + rincorrectClick == 2)//r
                        {
                            goes[14].transform.localPosition = new Vector3(goes[5].transform.localPosition.x, goes[5].transform.localPosition.y + 2f, 0);
                            Henji = 2;
                            StartCoroutine(disappearAction(goes[12]));

                        }
                        else if (rcorrectClick + rincorrectClick == 1)
                        {
                            c6Mistake = 1;
                            cMistake = 1;
                            c6Mistakes = 1;
                        }
                        StartCoroutine(Coversation());
                    }

                    else if (hit.collider.gameObject.name == "character7" && c7Control == 1)//s
                    {
                        sincorrectClick = 1;
                        c7Control = 0;

                        goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("27", -1);

                        if (scorrectClick + sincorrectClick == 2)//s
                        {
                            goes[14].transform.localPosition = new Vector3(goes[6].transform.localPosition.x, goes[6].transform.localPosition.y + 2f, 0);
                            Henji = 3;
                            StartCoroutine(disappearAction(goes[13]));

                        }
                        else if (scorrectClick + sincorrectClick == 1)
                        {
                            c7Mistake = 1;
                            cMistake = 1;
                            c7Mistakes = 1;
                        }
                        StartCoroutine(Coversation());
                    }

                }
            }
        }
    }

    /// <summary>
    /// Expects children character1 to character17 under character. transform.Find returns null for
    /// a missing name, so the .gameObject access then throws.
    /// </summary>
    private GameObject[] FindAllCharacters()
    {
        for (int i = 0; i < 17; i++)
        {
            string objName = "character" + (i + 1);
            GameObject child = character.transform.Find(objName).gameObject;
            goes[i] = child;
            posOld[i] = goes[i].transform.localPosition;
        }
        return goes;
    }

    IEnumerator Coversation()
    {
        // Blocks clicks for the whole judgment; only AudioControl reopens them.
        ClickControl = 0;

        if (SceneStep == 1)
        {
            // Step 1 is the intro. It plays LanbetroSay, reveals the characters, plays each one's entry
            // animation, then after 0.63 s switches them to their idle loop and starts the first
            // sound.
            yield return new WaitForSeconds(1);
            AudioSource.PlayClipAtPoint(LanbetroSay, transform.position);
            yield return new WaitForSeconds(LanbetroSay.length);

            // Undoes the zero scale set in Start.
            for (int i = 0; i < 7; i++)
            {
                goes[i].transform.localScale = new Vector3(1, 1, 1);
            }
            goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("1", -1);
            goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("5", -1);
            goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("9", -1);
            goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("13", -1);
            goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("17", -1);
            goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("21", -1);
            goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("25", -1);
            yield return new WaitForSeconds(0.63f);
            goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
            goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("6", -1);
            goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("10", -1);
            goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("14", -1);
            goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("18", -1);
            goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("22", -1);
            goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("26", -1);
            // Range(1, 5) gives 1 to 4. AudioControl overwrites this value whenever finishNumber
            // is between 0 and 7.
            randomAudio = UnityEngine.Random.Range(1, 5);
            StartCoroutine(AudioControl(randomAudio));
            // From now on every Coversation call judges a click.
            SceneStep = 2;
            ResetControl();
        }


        else if (SceneStep == 2)
        {
            // After a click, exactly one correct flag (from AudioControl) and one click flag are
            // set. A sum of 2 on any sound therefore means the clicked character matches the
            // playing sound.
            if (shcorrectClick + shincorrectClick == 2 || chcorrectClick + chincorrectClick == 2 || zhcorrectClick + zhincorrectClick == 2
               || scorrectClick + sincorrectClick == 2 || ccorrectClick + cincorrectClick == 2 || rcorrectClick + rincorrectClick == 2
               || zcorrectClick + zincorrectClick == 2)
            {
                AudioSource.PlayClipAtPoint(characterdd3, transform.position);

                AudioSource.PlayClipAtPoint(rain1, transform.position);
                // Stops whichever sound is still playing before the feedback.
                Audio_c.GetComponent<AudioSource>().Stop();
                Audio_ch.GetComponent<AudioSource>().Stop();
                Audio_r.GetComponent<AudioSource>().Stop();
                Audio_s.GetComponent<AudioSource>().Stop();
                Audio_sh.GetComponent<AudioSource>().Stop();
                Audio_z.GetComponent<AudioSource>().Stop();
                Audio_zh.GetComponent<AudioSource>().Stop();
                // The feedback runs for 1.25 + 1.75 + 1.46 = 4.46 s with clicks blocked. That
                // covers the 3.17 s wait in disappearAction, so Henji cannot change before it is
                // read.
                goes[15].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("10", -1);
                goes[14].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("1", -1);
                yield return new WaitForSeconds(1.25f);
                goes[15].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("9", -1);
                yield return new WaitForSeconds(1.75f);
                goes[14].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
                yield return new WaitForSeconds(1.46f);
                // Must run before LanbetroYes reaches AudioControl, or the new sound's correct
                // flag would be cleared.
                ReseChect();
                StartCoroutine(LanbetroYes());
                // finishNumber counts correct answers only. It is incremented here, after LanbetroYes
                // has been started but before LanbetroYes's first-frame yield ends. AudioControl,
                // started from LanbetroYes, therefore already sees the new count and moves on to the
                // next sound.
                finishNumber++;
            }
            else if (shcorrectClick + shincorrectClick == 0 || chcorrectClick + chincorrectClick == 0 || zhcorrectClick + zhincorrectClick == 0
                 || scorrectClick + sincorrectClick == 0 || ccorrectClick + cincorrectClick == 0 || rcorrectClick + rincorrectClick == 0
                 || zcorrectClick + zincorrectClick == 0)
            {
                AudioSource.PlayClipAtPoint(characterdc3, transform.position);
                Audio_c.GetComponent<AudioSource>().Stop();
                Audio_ch.GetComponent<AudioSource>().Stop();
                Audio_r.GetComponent<AudioSource>().Stop();
                Audio_s.GetComponent<AudioSource>().Stop();
                Audio_sh.GetComponent<AudioSource>().Stop();
                Audio_z.GetComponent<AudioSource>().Stop();
                Audio_zh.GetComponent<AudioSource>().Stop();

                // Only the clicked character's gate was closed, so after LanbetroNo the other
                // characters can still be clicked.
                goes[15].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("11", -1);
                yield return new WaitForSeconds(1.25f);
                goes[15].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("9", -1);
                // Clears the old target flag as well; AudioControl sets it again when it replays
                // the sound.
                ReseChect();
                StartCoroutine(LanbetroNo());

            }

        }
    }

    /// <summary>
    /// Clears only the answer flags and not the per-character gates, so a character answered
    /// correctly stays unclickable.
    /// </summary>
    void ReseChect()
    {
        shcorrectClick = 0;
        chcorrectClick = 0;
        zhcorrectClick = 0;
        zcorrectClick = 0;
        ccorrectClick = 0;
        rcorrectClick = 0;
        scorrectClick = 0;

        shincorrectClick = 0;
        chincorrectClick = 0;
        zhincorrectClick = 0;
        zincorrectClick = 0;
        cincorrectClick = 0;
        rincorrectClick = 0;
        sincorrectClick = 0;
    }

    /// <summary>
    /// Opens all gates; in this file it runs once, at the end of the intro.
    /// </summary>
    void ResetControl()
    {
        c1Control = 1;
        c2Control = 1;
        c3Control = 1;
        c4Control = 1;
        c5Control = 1;
        c6Control = 1;
        c7Control = 1;
        c8Control = 1;
        c9Control = 1;
    }

    IEnumerator ResetAnimation()
    {
        yield return null;

    }

    /// <summary>
    /// Lerp clamps its factor to 0–1. Example: time 0.5 s at 0.2 s per frame gives factors 0.4,
    /// 0.8, then 1.2 clamped to 1, so the object ends exactly at endPos.
    /// </summary>
    IEnumerator MoveCharacter(GameObject obj, Vector3 startPos, Vector3 endPos, float time)
    {
        float dur = 0.0f;
        while (dur <= time)
        {
            dur += Time.deltaTime;
            obj.transform.position = Vector3.Lerp(startPos, endPos, dur / time);
            yield return 0;
        }
    }

    /// <summary>
    /// Waits one frame before anything else. Coversation's finishNumber++ therefore lands before
    /// AudioControl reads it.
    /// </summary>
    IEnumerator LanbetroYes()
    {
        yield return null;

        // Range(1, 6) gives 1 to 5, one value for each welldone clip.
        welldoneNumber = UnityEngine.Random.Range(1, 6);

        if (welldoneNumber == 1)
        {
            AudioSource.PlayClipAtPoint(welldone1, transform.position);
            yield return new WaitForSeconds(welldone1.length);
        }
        else if (welldoneNumber == 2)
        {
            AudioSource.PlayClipAtPoint(welldone2, transform.position);
            yield return new WaitForSeconds(welldone2.length);
        }
        else if (welldoneNumber == 3)
        {
            AudioSource.PlayClipAtPoint(welldone3, transform.position);
            yield return new WaitForSeconds(welldone3.length);
        }
        else if (welldoneNumber == 4)
        {
            AudioSource.PlayClipAtPoint(welldone4, transform.position);
            yield return new WaitForSeconds(welldone4.length);
        }
        else if (welldoneNumber == 5)
        {
            AudioSource.PlayClipAtPoint(welldone5, transform.position);
            yield return new WaitForSeconds(welldone5.length);
        }
        // Both coroutines run at the same time. With three characters flagged as mistakes,
        // appearCharacter needs 3 × 0.38 = 1.14 s, longer than AudioControl's one frame plus one
        // second before clicks reopen.
        StartCoroutine(appearCharacter());
        StartCoroutine(AudioControl(randomAudio));
    }

    /// <summary>
    /// Gives no character back. Characters clicked by mistake stay closed until the next correct
    /// answer runs appearCharacter.
    /// </summary>
    IEnumerator LanbetroNo()
    {
        yield return null;

        // Range(1, 7) gives 1 to 6, one value for each mistake clip.
        mistakeNumber = UnityEngine.Random.Range(1, 7);

        if (mistakeNumber == 1)
        {
            AudioSource.PlayClipAtPoint(mistake1, transform.position);
            yield return new WaitForSeconds(mistake1.length);
        }
        else if (mistakeNumber == 2)
        {
            AudioSource.PlayClipAtPoint(mistake2, transform.position);
            yield return new WaitForSeconds(mistake2.length);
        }
        else if (mistakeNumber == 3)
        {
            AudioSource.PlayClipAtPoint(mistake3, transform.position);
            yield return new WaitForSeconds(mistake3.length);
        }
        else if (mistakeNumber == 4)
        {
            AudioSource.PlayClipAtPoint(mistake4, transform.position);
            yield return new WaitForSeconds(mistake4.length);
        }
        else if (mistakeNumber == 5)
        {
            AudioSource.PlayClipAtPoint(mistake5, transform.position);
            yield return new WaitForSeconds(mistake5.length);
        }
        else if (mistakeNumber == 6)
        {
            AudioSource.PlayClipAtPoint(mistake6, transform.position);
            yield return new WaitForSeconds(mistake6.length);
        }
        // finishNumber is unchanged after a mistake, so AudioControl replays the same sound.
        StartCoroutine(AudioControl(randomAudio));
    }

    /// <summary>
    /// obj is the partner of the correctly clicked character. Henji is read only after the 3.17 s
    /// wait, so the value set by that click is the one used.
    /// </summary>
    IEnumerator disappearAction(GameObject obj)
    {
        yield return new WaitForSeconds(3.17f);

        if (Henji == 1)//ch
        {
            obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("7", -1);
            yield return new WaitForSeconds(1f);
            obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("10", -1);
        }
        else if (Henji == 2)//c
        {
            obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("8", -1);
            yield return new WaitForSeconds(1f);
            obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("11", -1);

        }
        else if (Henji == 3)//s
        {
            obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("9", -1);
            yield return new WaitForSeconds(1f);
            obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("12", -1);
        }



    }

    void disappearlatter(GameObject obj)
    {

    }

    /// <summary>
    /// Handles flagged characters one after another, 0.38 s each. It plays the same entry and idle
    /// animations as the intro and reopens each gate as it finishes.
    /// </summary>
    IEnumerator appearCharacter()
    {
        if (c1Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);
            goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("1", -1);
            yield return new WaitForSeconds(0.38f);
            goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
            c1Mistake = 0;
            c1Control = 1;
        }
        if (c2Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);
            goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("5", -1);
            yield return new WaitForSeconds(0.38f);
            goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("6", -1);
            c2Mistake = 0;
            c2Control = 1;
        }
        if (c3Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);
            goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("9", -1);
            yield return new WaitForSeconds(0.38f);
            goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("10", -1);
            c3Mistake = 0;
            c3Control = 1;
        }
        if (c4Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);
            goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("13", -1);
            yield return new WaitForSeconds(0.38f);
            goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("14", -1);
            c4Mistake = 0;
            c4Control = 1;
        }
        if (c5Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);
            goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("17", -1);
            yield return new WaitForSeconds(0.38f);
            goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("18", -1);
            c5Mistake = 0;
            c5Control = 1;
        }
        if (c6Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);
            goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("21", -1);
            yield return new WaitForSeconds(0.38f);
            goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("22", -1);
            c6Mistake = 0;
            c6Control = 1;
        }
        if (c7Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);
            goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("25", -1);
            yield return new WaitForSeconds(0.38f);
            goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("26", -1);
            c7Mistake = 0;
            c7Control = 1;
        }

        if (c8Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);
            goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("1", -1);
            yield return new WaitForSeconds(0.38f);
            goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
            c8Mistake = 0;
            c8Control = 1;
        }
        if (c9Mistake == 1)
        {
            goes[8].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("9", -1);
            yield return new WaitForSeconds(0.38f);
            goes[8].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("10", -1);
            c9Mistake = 0;
            c9Control = 1;
        }
    }

    /// <summary>
    /// The parameter hides the field of the same name. Its passed value matters only when
    /// finishNumber is outside 0–7, because every branch below overwrites it.
    /// </summary>
    public IEnumerator AudioControl(float randomAudio)
    {
        yield return null;
        // Each table lists the sound codes 1–7 once, so seven correct answers play every sound
        // exactly once.
        if (randomNumber == 1)
        {
            aud = new int[] { 1, 2, 3, 4, 5, 6, 7 };

        }
        else if (randomNumber == 2)
        {
            aud = new int[] { 3, 2, 1, 6, 5, 7, 4 };
        }
        else if (randomNumber == 3)
        {
            aud = new int[] { 6, 5, 4, 1, 7, 3, 2 };
        }
        else if (randomNumber == 4)
        {
            aud = new int[] { 7, 5, 6, 3, 1, 2, 4 };
        }

        // Example: layout 4 with finishNumber 0 gives aud[0] = 7, so Audio_c plays and
        // ccorrectClick is set. character5 is then the right answer.
        if (finishNumber == 0)
        {
            randomAudio = aud[0];
        }
        else if (finishNumber == 1)
        {
            randomAudio = aud[1];
        }
        else if (finishNumber == 2)
        {
            randomAudio = aud[2];
        }
        else if (finishNumber == 3)
        {
            randomAudio = aud[3];
        }
        else if (finishNumber == 4)
        {
            randomAudio = aud[4];
        }
        else if (finishNumber == 5)
        {
            randomAudio = aud[5];
        }
        else if (finishNumber == 6)
        {
            randomAudio = aud[6];
        }
        else if (finishNumber == 7)
        {
            randomAudio = 0;
        }

        if (randomAudio == 1)//ch
        {
            Audio_ch.GetComponent<AudioSource>().Play();
            // Marks this sound as the target; Coversation pairs this flag with the click flag set
            // in Update.
            chcorrectClick = 1;
        }
        else if (randomAudio == 2)//sh
        {
            Audio_sh.GetComponent<AudioSource>().Play();
            shcorrectClick = 1;
        }
        else if (randomAudio == 3)//zh
        {
            Audio_zh.GetComponent<AudioSource>().Play();
            zhcorrectClick = 1;
        }
        else if (randomAudio == 4)//z
        {
            Audio_z.GetComponent<AudioSource>().Play();
            zcorrectClick = 1;
        }
        else if (randomAudio == 5)//r
        {
            Audio_r.GetComponent<AudioSource>().Play();
            rcorrectClick = 1;
        }
        else if (randomAudio == 6)//s
        {
            Audio_s.GetComponent<AudioSource>().Play();
            scorrectClick = 1;
        }
        else if (randomAudio == 7)//c
        {
            Audio_c.GetComponent<AudioSource>().Play();
            ccorrectClick = 1;
        }
        else if (randomAudio == 0)
        {
            AudioSource.PlayClipAtPoint(LanbetroSay_3, transform.position);
            yield return new WaitForSeconds(LanbetroSay_3.length);
            // Reveals the object that Start hid, then broadcasts "finishGames" and, after 4 s,
            // records Main_Scene and loads the Loading scene.
            _gameOver.SetActive(true);
            Messenger.Broadcast("finishGames");
            yield return new WaitForSeconds(4f);
            
            CommonData.curGameName = "Main_Scene";

            UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
        }

        // Clicks reopen one second after the sound starts, which also closes the wait that
        // Coversation opened.
        yield return new WaitForSeconds(1);
        ClickControl = 1;
    }


}
