/*
 * Runs a listening game in which nine child objects of "character" are found. Seven of them are
 * placed in one of four random position orders and hidden, and Coversation then plays an intro,
 * shows them and starts the first sound. AudioControl picks each round's sound from an order tied
 * to the same random layout and sets the matching correct flag. Update turns a tap on one of the
 * seven characters into the matching incorrect flag, so a flag pair summing to 2 means the tapped
 * character matched the sound. Coversation reads those sums and branches into praise (LanbetroYes,
 * after which finishNumber advances) or a retry (LanbetroNo), and both paths end by calling
 * AudioControl again. Taps are blocked through ClickControl from the start of each Coversation
 * until AudioControl has started the next sound and waited a second, and when finishNumber reaches
 * 7 AudioControl ends the game and loads the "Loading" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;

public class GameTree : ILMonoBehaviour
{
    public float SceneNumber;                                                                   //场景编号
    /// <summary>
    /// 1 makes Coversation run the intro and then switch to 2. 2 is the judging state used after
    /// every tap, and Coversation does nothing for any other value.
    /// </summary>
    public float SceneStep;                                                                     //场景步骤
    /// <summary>
    /// Seconds that goes[8] takes to glide to (0, -1.5, 0) after a correct tap. It is passed to
    /// MoveCharacter as its time.
    /// </summary>
    public float delayTime;
    /// <summary>
    /// The value read in Start is replaced there by Random.Range(1, 5), whose int overload excludes
    /// the upper bound, so it is 1 to 4. It selects both the position layout in Start and the sound
    /// table in AudioControl, so those two switches must stay paired.
    /// </summary>
    public float randomNumber;                                                                  //随机路线
    /// <summary>
    /// Set only in Coversation's intro and passed to AudioControl. Inside AudioControl the
    /// parameter of the same name hides this field, so the sound chosen there is never written back
    /// here.
    /// </summary>
    public float randomAudio;
    /// <summary>
    /// Counts correct rounds. It indexes the aud table in AudioControl, chooses the reaction
    /// animation pair of goes[7] in Coversation, and the value 7 ends the game.
    /// </summary>
    public float finishNumber;
    public float randomNumbers;
    public float welldoneNumber;                                                                //随机夸奖语
    public float mistakeNumber;                                                                 //随机错误语

    /// <summary>
    /// Set to 1 by AudioControl for the sound it plays. ReseChect clears all seven before the next
    /// sound is chosen.
    /// </summary>
    public float shcorrectClick;                                                                //SH语音检测
    public float chcorrectClick;                                                                //CH语音检测
    public float zhcorrectClick;                                                                //ZH语音检测
    public float zcorrectClick;                                                                 //Z语音检测
    public float ccorrectClick;                                                                 //C语音检测
    public float rcorrectClick;                                                                 //R语音检测
    public float scorrectClick;                                                                 //S语音检测

    /// <summary>
    /// Despite the name, Update sets these to 1 on any tap of the matching character, right or
    /// wrong. Added to the correct flag of the same sound, the pair gives 2 for a match, 1 for a
    /// mismatch and 0 when untouched.
    /// </summary>
    public float shincorrectClick;                                                              //SH语音检测
    public float chincorrectClick;                                                              //CH语音检测
    public float zhincorrectClick;                                                              //ZH语音检测
    public float zincorrectClick;                                                               //Z语音检测
    public float cincorrectClick;                                                               //C语音检测
    public float rincorrectClick;                                                               //R语音检测
    public float sincorrectClick;                                                               //S语音检测

    public float shClickControl;                                                                //检测编号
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
    /// Update accepts taps only while this is 1. Coversation sets it to 0 on entry, and
    /// AudioControl sets it back to 1 after its one-second wait.
    /// </summary>
    public float ClickControl;                                                                  //人物点击检测

    /// <summary>
    /// Per-character tap gates. ResetControl opens all nine once after the intro, and a tap closes
    /// that character. appearCharacter reopens only characters with a mistake flag, so a correctly
    /// found character stays closed for the rest of the game.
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
    /// Set by a wrong tap. appearCharacter replays that character's entry animation, then clears
    /// the flag and reopens the character. appearCharacter runs only from LanbetroYes, so a wrongly
    /// tapped character stays closed until the next correct answer.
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
    public GameObject character;                                                                //人物父对象
    public GameObject Character;                                                                //人物子从对象

    /// <summary>
    /// FindAllCharacters fills indices 0 to 8 with character1 to character9. Indices 0 to 6 are the
    /// tap targets, 7 plays a reaction after each correct round, and 8 moves to the matched
    /// character and then glides away.
    /// </summary>
    GameObject[] goes;                                                                          //GameObject数组，用来存放检测到的对象

    public GameObject Audio_c;                                                                  //随机语音声明
    public GameObject Audio_ch;
    public GameObject Audio_r;
    public GameObject Audio_s;
    public GameObject Audio_z;
    public GameObject Audio_sh;
    public GameObject Audio_zh;

    public AudioClip LanbetroSay;
    public AudioClip LanbetroSay_21;                                                                 //判断语句
    public AudioClip LanbetroSay_22;                                                                 //结束语音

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

    public AudioClip charactercx;
    public AudioClip characterdd2;
    public AudioClip characterdc2;

    /// <summary>
    /// Local positions of the nine children as they stand in the scene, captured by
    /// FindAllCharacters before Start rearranges any of them.
    /// </summary>
    Vector3[] posOld;

    public int[] aud;
    /// <summary>
    /// Found by name and then hidden. GameObject.Find returns only active objects, so this object
    /// has to be active in the scene when Start runs.
    /// </summary>
    GameObject _gameOver;
    void Start()
    {
        _gameOver = GameObject.Find("GameOver_new_1");
        _gameOver.SetActive(false);

        goes = new GameObject[22];
        posOld = new Vector3[24];
        aud = new int[9];
        //获取父对象下的所有子对象
        character = GameObject.Find("character").gameObject;

        // The randomNumber read here is overwritten a few lines below, so only its random value is
        // ever used.
        SceneNumber = GetFloatParam("SceneNumber");
        SceneStep = GetFloatParam("SceneStep");
        delayTime = GetFloatParam("delayTime");

        randomNumber = GetFloatParam("randomNumber");
        randomAudio = GetFloatParam("randomAudio");

        finishNumber = GetFloatParam("finishNumber");

        charactercx = GetObjectParam<AudioClip>("charactercx");
        characterdd2 = GetObjectParam<AudioClip>("characterdd2");
        characterdc2 = GetObjectParam<AudioClip>("characterdc2");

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
        LanbetroSay_21 = GetObjectParam<AudioClip>("LanbetroSay_21");
        LanbetroSay_22 = GetObjectParam<AudioClip>("LanbetroSay_22");

        Audio_c = GetObjectParam<GameObject>("Audio_c");
        Audio_ch = GetObjectParam<GameObject>("Audio_ch");
        Audio_r = GetObjectParam<GameObject>("Audio_r");
        Audio_s = GetObjectParam<GameObject>("Audio_s");
        Audio_sh = GetObjectParam<GameObject>("Audio_sh");
        Audio_zh = GetObjectParam<GameObject>("Audio_zh");
        Audio_z = GetObjectParam<GameObject>("Audio_z");

        randomNumber = Random.Range(1, 5);
        // Has to run before the layout switch, because it fills goes and posOld, which the switch
        // reads.
        FindAllCharacters();

        // Each branch gives the seven tap characters a permutation of their own starting
        // positions. With 1 every character keeps its place.
        if (randomNumber == 1)
        {
            Vector3[] a = new Vector3[] { posOld[0], posOld[1], posOld[2], posOld[3], posOld[4], posOld[5], posOld[6] };

            for (int i = 0; i < 7; ++i)
            {
                goes[i].transform.localPosition = a[i];
            }
        }
        else if (randomNumber == 2)
        {
            // Reversed order: character1 (goes[0]) takes character7's place and character7 takes
            // character1's, while character4 stays put.
            Vector3[] a = new Vector3[] { posOld[6], posOld[5], posOld[4], posOld[3], posOld[2], posOld[1], posOld[0] };
            for (int i = 0; i < 7; ++i)
            {
                goes[i].transform.localPosition = a[i];
            }
        }
        else if (randomNumber == 3)
        {
            // The first three keep their places and the last four are reversed, so character4
            // moves to character7's spot.
            Vector3[] a = new Vector3[] { posOld[0], posOld[1], posOld[2], posOld[6], posOld[5], posOld[4], posOld[3] };
            for (int i = 0; i < 7; ++i)
            {
                goes[i].transform.localPosition = a[i];
            }
        }
        else if (randomNumber == 4)
        {
            // For example, character1 takes character6's place and character5 takes character1's.
            Vector3[] a = new Vector3[] { posOld[5], posOld[6], posOld[4], posOld[3], posOld[0], posOld[1], posOld[2] };
            for (int i = 0; i < 7; ++i)
            {
                goes[i].transform.localPosition = a[i];
            }
        }
        // Zero scale hides the seven characters until Coversation's intro scales all nine back to
        // 1. goes[7] and goes[8] are not touched here.
        for (int i = 0; i < 7; ++i)
        {
            goes[i].transform.localScale = new Vector3 (0f , 0f , 0f );
        }
        // With SceneStep 1 this runs the intro; with SceneStep 2 it would go straight to judging.
        StartCoroutine(Coversation());      
    }

    void Update()
    {

        // GetMouseButtonDown fires once per press. With ClickControl at 0, presses during dialogue
        // or feedback are dropped, not queued.
        if (Input.GetMouseButtonDown(0) && ClickControl == 1)
        {

            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            // Physics.Raycast only hits 3D colliders, so the characters need them. Hits are
            // matched by object name, not by reference.
            RaycastHit hit; if (Physics.Raycast(ray, out hit))
            {
                // All seven branches share one shape: record the tap, close this character, and
                // judge by its flag pair. Characters map to pairs as 1 sh, 2 ch, 3 zh, 4 z, 5 c, 6
                // r and 7 s.
                if (hit.collider.gameObject.name == "character1" && c1Control == 1)
                {
                    shincorrectClick = 1;
                    c1Control = 0;

                    // Example: AudioControl played Audio_sh and set shcorrectClick to 1, and
                    // tapping character1 makes 1 + 1 = 2. Tapping character2 instead gives
                    // chcorrectClick 0 + chincorrectClick 1 = 1, the wrong case.
                    if (shcorrectClick + shincorrectClick == 2)
                    {
                        // Character n uses animation names in steps of four: 4n-3 appear, 4n-2
                        // idle, 4n-1 wrong and 4n right. For character1 that is 1, 2, 3 and 4.
                        goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("4");
                        // Puts goes[8] where the matched character stands, so the move in
                        // Coversation starts from that spot.
                        goes[8].transform.localPosition = goes[0].transform.localPosition;
                    }

                    else if (shcorrectClick + shincorrectClick == 1)
                    {
                        c1Mistake = 1;
                        goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3");
                        cMistake = 1;
                        c1Mistakes = 1;
                    }

                    // Judging happens in Coversation, which also sets ClickControl to 0 so that
                    // further presses are ignored until the next sound.
                    StartCoroutine(Coversation());
                }
                else if (hit.collider.gameObject.name == "character2" && c2Control == 1)
                {
                    chincorrectClick = 1;
                    c2Control = 0;

                    if (chcorrectClick + chincorrectClick == 2)
                    {
                        goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("8");
                        goes[8].transform.localPosition = goes[1].transform.localPosition;
                    }

                    else if (chcorrectClick + chincorrectClick == 1)
                    {
                        c2Mistake = 1;
                        goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("7");
                        cMistake = 1;
                        c2Mistakes = 1;
                    }

                    StartCoroutine(Coversation());
                }
                else if (hit.collider.gameObject.name == "character3" && c3Control == 1)
                {
                    zhincorrectClick = 1;
                    c3Control = 0;

                    if (zhcorrectClick + zhincorrectClick == 2)
                    {
                        goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("12");
                        goes[8].transform.localPosition = goes[2].transform.localPosition;
                    }

                    else if (zhcorrectClick + zhincorrectClick == 1)
                    {
                        c3Mistake = 1;
                        goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("11");
                        cMistake = 1;
                        c3Mistakes = 1;
                    }

                    StartCoroutine(Coversation());
                }
                else if (hit.collider.gameObject.name == "character4" && c4Control == 1)
                {
                    zincorrectClick = 1;
                    c4Control = 0;

                    if (zcorrectClick + zincorrectClick == 2)
                    {
                        goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("16");
                        goes[8].transform.localPosition = goes[3].transform.localPosition;
                    }

                    else if (zcorrectClick + zincorrectClick == 1)
                    {
                        c4Mistake = 1;
                        goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("15");
                        cMistake = 1;
                        c4Mistakes = 1;
                    }

                    StartCoroutine(Coversation());
                }
                else if (hit.collider.gameObject.name == "character5" && c5Control == 1)
                {
                    cincorrectClick = 1;
                    c5Control = 0;

                    if (ccorrectClick + cincorrectClick == 2)
                    {
                        goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("20");
                        goes[8].transform.localPosition = goes[4].transform.localPosition;
                    }

                    else if (ccorrectClick + cincorrectClick == 1)
                    {
                        c5Mistake = 1;
                        goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("19");
                        cMistake = 1;
                        c5Mistakes = 1;
                    }

                    StartCoroutine(Coversation());
                }
                else if (hit.collider.gameObject.name == "character6" && c6Control == 1)
                {
                    rincorrectClick = 1;
                    c6Control = 0;

                    if (rcorrectClick + rincorrectClick == 2)
                    {
                        goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("24");
                        goes[8].transform.localPosition = goes[5].transform.localPosition;
                    }

                    else if (rcorrectClick + rincorrectClick == 1)
                    {
                        c6Mistake = 1;
                        goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("23");
                        cMistake = 1;
                        c6Mistakes = 1;
                    }

                    StartCoroutine(Coversation());
                }
                else if (hit.collider.gameObject.name == "character7" && c7Control == 1)
                {
                    sincorrectClick = 1;
                    c7Control = 0;

                    if (scorrectClick + sincorrectClick == 2)
                    {
                        goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("28");
                        goes[8].transform.localPosition = goes[6].transform.localPosition;
                    }

                    else if (scorrectClick + sincorrectClick == 1)
                    {
                        c7Mistake = 1;
                        goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("27");
                        cMistake = 1;
                        c7Mistakes = 1;
                    }

                    StartCoroutine(Coversation());
                }

            }
        }
    }
    GameObject[] FindAllCharacters()
    {
        for (int i = 0; i < 9; ++i)
        {
            string objName = "character" + (i + 1);
            //子对象
            GameObject child = character.transform.Find(objName).gameObject;

            goes[i] = child;
            posOld[i] = goes[i].transform.localPosition;
        }

        return goes;
    }
    IEnumerator Coversation()
    {
        // Taps stay closed from here until AudioControl finishes its wait.
        ClickControl = 0;
        if (SceneStep == 1)
        {
            yield return new WaitForSeconds(1f);
            AudioSource.PlayClipAtPoint(LanbetroSay_21, transform.position);
            // Waiting the clip's full length makes the characters appear only after the line has
            // finished.
            yield return new WaitForSeconds(LanbetroSay_21.length);

            // Scales all nine, which also covers goes[7] and goes[8], which Start left at their
            // scene scale.
            for (int i = 0; i < 9; ++i)
            {
                goes[i].transform.localScale = new Vector3(1f, 1f, 1f);
            }

            goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("1");
            goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("5");
            goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("9");
            goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("13");
            goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("17");
            goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("21");
            goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("25");

            // After 0.63 s each character switches from its appear animation to its idle
            // animation.
            yield return new WaitForSeconds(0.63f);

            goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2");
            goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("6");
            goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("10");
            goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("14");
            goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("18");
            goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("22");
            goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("26");

            // AudioControl picks the sound from aud by finishNumber. This random value only
            // matters if finishNumber lies outside 0 to 7.
            randomAudio = Random.Range(1, 5);
            StartCoroutine(AudioControl(randomAudio));

            // AudioControl first waits a frame and then keeps ClickControl at 0 for another
            // second, so opening the character gates here does not yet let taps through.
            SceneStep = 2;
            ResetControl();

        }
        else if (SceneStep == 2)
        {
            // A sum of 2 in any pair means the last tap matched the playing sound. All seven pairs
            // are checked because Update records only which character was tapped.
            if (shcorrectClick + shincorrectClick == 2 || chcorrectClick + chincorrectClick == 2 || zhcorrectClick + zhincorrectClick == 2 || scorrectClick + sincorrectClick == 2 || ccorrectClick + cincorrectClick == 2 || rcorrectClick + rincorrectClick == 2 || zcorrectClick + zincorrectClick == 2)
            {
                AudioSource.PlayClipAtPoint(characterdd2, transform.position);
                
                Audio_c.GetComponent<AudioSource>().Stop();
                Audio_ch.GetComponent<AudioSource>().Stop();
                Audio_r.GetComponent<AudioSource>().Stop();
                Audio_s.GetComponent<AudioSource>().Stop();
                Audio_sh.GetComponent<AudioSource>().Stop();
                Audio_z.GetComponent<AudioSource>().Stop();
                Audio_zh.GetComponent<AudioSource>().Stop();

                // The arguments are evaluated left to right. The start position is read before the
                // assignment inside the call moves goes[8] to (0, -1.5, 0), and that same vector
                // is used as the end. MoveCharacter then drives the local position between the two
                // values.
                StartCoroutine(MoveCharacter(goes[8], goes[8].transform.localPosition, goes[8].transform.localPosition = new Vector3(0f, -1.5f , 0f), delayTime));

                // These three animations run for about 1 s in total (0.38 s + 0.62 s) while
                // MoveCharacter moves goes[8] at the same time.
                goes[8].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("32");
                yield return new WaitForSeconds(0.38f);
                goes[8].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("33");
                yield return new WaitForSeconds(0.62f);
                goes[8].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("34");
                // finishNumber still holds the round just completed, since it is increased only
                // after LanbetroYes starts. Round n plays names 2n+2 and then 2n+3, so round 0
                // plays 2 then 3 and round 6 plays 14 then 15.
                if (finishNumber == 0)
                {
                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2");
                    yield return new WaitForSeconds(0.63f);

                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3");
                }
                else if (finishNumber == 1)
                {
                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("4");
                    yield return new WaitForSeconds(0.88f);

                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("5");
                }
                else if (finishNumber == 2)
                {
                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("6");
                    yield return new WaitForSeconds(0.71f);

                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("7");
                }
                else if (finishNumber == 3)
                {
                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("8");
                    yield return new WaitForSeconds(1f);

                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("9");
                }
                else if (finishNumber == 4)
                {
                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("10");
                    yield return new WaitForSeconds(0.83f);

                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("11");
                }
                else if (finishNumber == 5)
                {
                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("12");
                    yield return new WaitForSeconds(0.92f);

                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("13");
                }
                else if (finishNumber == 6)
                {
                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("14");
                    yield return new WaitForSeconds(1.29f);

                    goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("15");
                }
                yield return new WaitForSeconds(0f);

                // Both flag sets are cleared before LanbetroYes starts the next sound. Otherwise the
                // old correct flag would still count in the next round.
                ReseChect();
                StartCoroutine(LanbetroYes());

                // This increment runs after LanbetroYes has been started but before it reaches
                // AudioControl, because LanbetroYes first waits a frame and then waits for the praise
                // clip. AudioControl therefore sees the new round number.
                finishNumber ++;
            }
            else if (shcorrectClick + shincorrectClick == 0 || chcorrectClick + chincorrectClick == 0 || zhcorrectClick + zhincorrectClick == 0 || scorrectClick + sincorrectClick == 0 || ccorrectClick + cincorrectClick == 0 || rcorrectClick + rincorrectClick == 0 || zcorrectClick + zincorrectClick == 0)
            {
                Audio_c.GetComponent<AudioSource>().Stop();
                Audio_ch.GetComponent<AudioSource>().Stop();
                Audio_r.GetComponent<AudioSource>().Stop();
                Audio_s.GetComponent<AudioSource>().Stop();
                Audio_sh.GetComponent<AudioSource>().Stop();
                Audio_z.GetComponent<AudioSource>().Stop();
                Audio_zh.GetComponent<AudioSource>().Stop();
                AudioSource.PlayClipAtPoint(characterdc2, transform.position);

                // A wrong tap clears the flags too. LanbetroNo then replays the same round's sound,
                // because finishNumber is unchanged, and that sets its correct flag again.
                ReseChect();
                StartCoroutine(LanbetroNo());
            }
        }
    }
    /// <summary>
    /// Clears only the sound flags. Character gates and mistake flags are left alone, so closed
    /// characters stay closed.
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
    /// Called only at the end of the intro. Update checks just the first seven gates.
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
    /// <summary>
    /// Interpolates the local position from startPos to endPos over time seconds. On the last frame
    /// dur/time can exceed 1, and Lerp clamps it, so the object ends exactly at endPos. For
    /// example, with time 0.5 at 60 fps, this takes about 31 frames.
    /// </summary>
    IEnumerator MoveCharacter(GameObject obj, Vector3 startPos, Vector3 endPos, float time)//角色移动
    {
        float dur = 0;
        // With time 0, the first pass has dur/time equal to positive infinity, Lerp clamps it to
        // 1, and the loop ends, so the object jumps to endPos in one frame.
        while (dur <= time)
        {
            dur += Time.deltaTime;

            obj.transform.localPosition = Vector3.Lerp(startPos, endPos, dur / time);
            yield return null;
        }    
    }
    IEnumerator LanbetroYes()
    {
        yield return null;
        

        // The int overload excludes 6, so one of the five branches always runs.
        welldoneNumber = Random.Range(1, 6);
        if (welldoneNumber == 1)
        {
            AudioSource.PlayClipAtPoint(welldone1, transform.position);
            // Waiting the clip's length keeps the next sound from overlapping the praise.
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

        // Both coroutines run side by side. AudioControl reopens taps about one frame plus 1 s
        // later, while appearCharacter spends 0.38 s per mistaken character, so three of them take
        // about 1.14 s and the last one may still be closed when taps resume.
        StartCoroutine(appearCharacter());
        StartCoroutine(AudioControl(randomAudio));
    }
    IEnumerator LanbetroNo()
    {
        yield return null;
        

        // Random.Range(1, 7) gives 1 to 6, matching the six clips.
        mistakeNumber = Random.Range(1, 7);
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
        // No appearCharacter here, so characters tapped wrongly stay closed while the same sound
        // is replayed.
        StartCoroutine(AudioControl(randomAudio));
    }
    
    IEnumerator appearCharacter()
    {
        // Flags are checked in order from character1 to character9, and each flagged character is
        // revealed in turn. Its gate reopens only after its idle animation starts.
        if (c1Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);
            goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("1");
            yield return new WaitForSeconds(0.38f);

            goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2");
            c1Mistake = 0;
            c1Control = 1;
        }

        if (c2Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);

            goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("5");
            yield return new WaitForSeconds(0.38f);

            goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("6");
            c2Mistake = 0;
            c2Control = 1;
        }

        if (c3Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);

            goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("9");
            yield return new WaitForSeconds(0.38f);

            goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("10");
            c3Mistake = 0;
            c3Control = 1;
        }

        if (c4Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);

            goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("13");
            yield return new WaitForSeconds(0.38f);
            goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("14");
            c4Mistake = 0;
            c4Control = 1;
        }

        if (c5Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);

            goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("17");
            yield return new WaitForSeconds(0.38f);
            goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("18");
            c5Mistake = 0;
            c5Control = 1;
        }

        if (c6Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);

            goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("21");
            yield return new WaitForSeconds(0.38f);
            goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("22");
            c6Mistake = 0;
            c6Control = 1;
        }

        if (c7Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);

            goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("25");
            yield return new WaitForSeconds(0.38f);
            goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("26");
            c7Mistake = 0;
            c7Control = 1;
        }
        if (c8Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);

            goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("1");
            yield return new WaitForSeconds(0.38f);
            goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2");
            c8Mistake = 0;
            c8Control = 1;
        }
        if (c9Mistake == 1)
        {
            AudioSource.PlayClipAtPoint(charactercx, transform.position);

            goes[8].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("9");
            yield return new WaitForSeconds(0.38f);

            goes[8].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("10");
            c9Mistake = 0;
            c9Control = 1;
        }
        
    }
    
    public IEnumerator AudioControl(float randomAudio)
    {
        // The one-frame wait lets the caller's following statements run first, such as the
        // finishNumber increment in Coversation.
        yield return null;

        // These tables must match the layout branches in Start, since the same randomNumber picks
        // both.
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
            aud = new int[] { 7, 5, 6, 3, 1, 2, 4};
        }

        // Round n uses aud[n]. Example: randomNumber 3 and finishNumber 4 give aud[4] = 7, which
        // plays Audio_c and sets ccorrectClick, so character5 is the answer. These assignments
        // change the parameter, not the field.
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
            // Seven correct rounds have been played, so 0 selects the ending branch below.
            randomAudio = 0;
        }


        // Sound indexes map to sources and flags: 1 ch (character2), 2 sh (character1), 3 zh
        // (character3), 4 z (character4), 5 r (character6), 6 s (character7), 7 c (character5).
        if (randomAudio == 1)
        {
            Audio_ch.GetComponent<AudioSource>().Play();
            chcorrectClick = 1;
        }
        else if (randomAudio == 2)
        {
            Audio_sh.GetComponent<AudioSource>().Play();
            shcorrectClick = 1;
        }
        else if (randomAudio == 3)
        {
            Audio_zh.GetComponent<AudioSource>().Play();
            zhcorrectClick = 1;
        }
        else if (randomAudio == 4)
        {
            Audio_z.GetComponent<AudioSource>().Play();
            zcorrectClick = 1;
        }
        else if (randomAudio == 5)
        {
            Audio_r.GetComponent<AudioSource>().Play();
            rcorrectClick = 1;
        }
        else if (randomAudio == 6)
        {
            Audio_s.GetComponent<AudioSource>().Play();
            scorrectClick = 1;
        }
        else if (randomAudio == 7)
        {
            Audio_c.GetComponent<AudioSource>().Play();
            ccorrectClick = 1;
        }
        else if (randomAudio == 0)
        {
            AudioSource.PlayClipAtPoint(LanbetroSay_22, transform.position);
            // The game over object appears only after the closing line has finished.
            yield return new WaitForSeconds(LanbetroSay_22.length);
            _gameOver.SetActive(true);
            Messenger.Broadcast("finishGames");

            yield return new WaitForSeconds(4f);
            // curGameName is set before the "Loading" scene loads.
            CommonData.curGameName = "Main_Scene";
            SceneManager.LoadScene("Loading");
        }

        // Taps reopen 1 s after the sound starts, which can be before the sound has finished
        // playing.
        yield return new WaitForSeconds(1f);

        ClickControl = 1;
    }
}
