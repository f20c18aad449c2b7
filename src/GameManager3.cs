/*
 * Runs a listen-and-match game: one of four sound groups (Audio_b, Audio_p, Audio_m, Audio_f)
 * plays, and the player clicks one of the eight characters named character9 to character16, two
 * per group. Start finds sixteen child characters, moves them into one of four random layouts,
 * hides the first eight, and starts Covercation. Covercation plays the intro and hands off to
 * AudioControl, which picks each round's sound from the aud table by finishNumber and opens
 * clicking through clickControl. Update turns each click into per-group 0/1 flags and calls
 * Covercation again to judge them: a match goes through LanbetroYes and appearCharacter, a miss
 * through LanbetroNo, and both chains end in AudioControl. After eight rounds with all four groups
 * matched twice, AudioControl shows the game-over object, broadcasts finishGames and loads the
 * Loading scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using DragonBones;

public class GameManager3 : ILMonoBehaviour
{

    public float SceneNumber;
    /// <summary>
    /// Picks the Covercation branch: 1 runs the intro, and 2 judges the click that just happened;
    /// the intro sets it to 2.
    /// </summary>
    public float SceneStep;
    public float delayTime;
    /// <summary>
    /// Set in Start to an integer from 1 to 4; it chooses both the position layout in Start and the
    /// aud table in AudioControl, so the two always stay paired.
    /// </summary>
    public float randomNumber;
    /// <summary>
    /// Passed to AudioControl, whose parameter of the same name hides this field, so that method's
    /// assignments never change this field.
    /// </summary>
    public float randomAudio;
    /// <summary>
    /// Number of rounds matched so far; Covercation increments it on a match, and AudioControl uses
    /// it as the index into aud, with 8 ending the game.
    /// </summary>
    public float finishNumber;
    public float welldoneNumber;
    public float mistakeNumber;
    /// <summary>
    /// Set to 1 by AudioControl for the group whose sound is playing (b=1, p=2, m=3, f=4) and
    /// cleared by ReseChect.
    /// </summary>
    public float bcorrectClick;
    public float fcorrectClick;
    public float mcorrectClick;
    public float pcorrectClick;
    /// <summary>
    /// Set to 1 by Update when any character of that group is clicked, whether or not the group is
    /// the one playing; a sum of 2 with the matching correctClick flag means a match.
    /// </summary>
    public float bincorrectClick;
    public float fincorrectClick;
    public float mincorrectClick;
    public float pincorrectClick;
    public float bClickControl;
    public float fClickControl;
    public float mClickControl;
    public float pClickControl;
    /// <summary>
    /// Count of matches per group; each group appears twice in every aud table, so all four
    /// reaching 2 is the end condition in AudioControl.
    /// </summary>
    public float bClickNumber;
    public float fClickNumber;
    public float mClickNumber;
    public float pClickNumber;
    /// <summary>
    /// Update reads clicks only while this is 1; Covercation sets it to 0 while judging, and
    /// AudioControl sets it back to 1 half a second after starting a sound.
    /// </summary>
    public float clickControl;

    /// <summary>
    /// One flag per clickable character: cNControl guards goes[N], which is the object named
    /// character(N+1), and is cleared after any click on it.
    /// </summary>
    public float c8Control;
    public float c9Control;
    public float c10Control;
    public float c11Control;
    public float c12Control;
    public float c13Control;
    public float c14Control;
    public float c15Control;
    /// <summary>
    /// Set when a click on that character was wrong; appearCharacter replays the paired character,
    /// clears this flag and re-enables the click.
    /// </summary>
    public float c8Mistake;
    public float c9Mistake;
    public float c10Mistake;
    public float c11Mistake;
    public float c12Mistake;
    public float c13Mistake;
    public float c14Mistake;
    public float c15Mistake;

    public GameObject lanbetro;
    public GameObject character;

    /// <summary>
    /// Holds 24 slots, but only indexes 0 to 15 are filled: 0 to 7 are shown characters, and 8 to
    /// 15 are the clickable ones, with goes[k] and goes[k+8] treated as a pair.
    /// </summary>
    private GameObject[] goes;
    /// <summary>
    /// Local positions from before the shuffle; Start builds each layout from these copies.
    /// </summary>
    private Vector3[] posOld;

    /// <summary>
    /// Sound sequence for the eight rounds, rebuilt by AudioControl from randomNumber; values 1 to
    /// 4 map to Audio_b, Audio_p, Audio_m and Audio_f.
    /// </summary>
    public int[] aud;

    /// <summary>
    /// Each of these must carry an AudioSource; Update stops the matching one on a click, and
    /// AudioControl starts one per round.
    /// </summary>
    public GameObject Audio_b;
    public GameObject Audio_f;
    public GameObject Audio_m;
    public GameObject Audio_p;

    public AudioClip LanbetroSay_11;                                                           //声音部分
    public AudioClip LanbetroSay_12;                                                           //声音部分
    public AudioClip LanbetroSay_21;                                                           //声音部分
    public AudioClip LanbetroSay_22;                                                           //声音部分
    /// <summary>
    /// Clip 31 is the intro line spoken in Covercation; clip 32 is the closing line spoken before
    /// the game-over screen.
    /// </summary>
    public AudioClip LanbetroSay_31;
    public AudioClip LanbetroSay_32;
    /// <summary>
    /// LanbetroYes plays one of these five clips at random after a match.
    /// </summary>
    public AudioClip welldone1;
    public AudioClip welldone2;
    public AudioClip welldone3;
    public AudioClip welldone4;
    public AudioClip welldone5;
    /// <summary>
    /// LanbetroNo plays one of these six clips at random after a miss.
    /// </summary>
    public AudioClip mistake1;
    public AudioClip mistake2;
    public AudioClip mistake3;
    public AudioClip mistake4;
    public AudioClip mistake5;
    public AudioClip mistake6;


    /// <summary>
    /// wsh2 plays on a miss, wsh3 plays once for each character restored by appearCharacter, and
    /// wsh4 plays on a match.
    /// </summary>
    public AudioClip wsh2;
    public AudioClip wsh3;
    public AudioClip wsh4;



    private GameObject _gameOver;
    private void Start()
    {
        // GameObject.Find returns only active objects, so the lookup has to happen before the
        // object is hidden here; AudioControl reactivates it at the end.
        _gameOver = GameObject.Find("GameOver_new_1");
        _gameOver.SetActive(false);

        // Must be allocated before FindAllCharacters, which writes into both arrays.
        goes = new GameObject[24];
        posOld = new Vector3[24];
        aud = new int[8];
        SceneNumber = GetFloatParam("SceneNumber", 0);
        SceneStep = GetFloatParam("SceneStep", 0);
        delayTime = GetFloatParam("delayTime", 0);
        randomNumber = GetFloatParam("randomNumber", 0);
        randomAudio = GetFloatParam("randomAudio", 0);
        finishNumber = GetFloatParam("finishNumber", 0);
        character = GameObject.Find("character").gameObject;
        lanbetro = GameObject.Find("lanbetro").gameObject;

        Audio_b = GetObjectParam<GameObject>("Audio_b");
        Audio_f = GetObjectParam<GameObject>("Audio_f");
        Audio_m = GetObjectParam<GameObject>("Audio_m");
        Audio_p = GetObjectParam<GameObject>("Audio_p");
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


        wsh2 = GetObjectParam<AudioClip>("wsh2");
        wsh3 = GetObjectParam<AudioClip>("wsh3");
        wsh4 = GetObjectParam<AudioClip>("wsh4");





        // Must run before the shuffle below, because every layout reads from posOld.
        FindAllCharacters();

        // The integer overload excludes the upper bound, so the value is 1 to 4; it is stored in a
        // float and compared against whole numbers below.
        randomNumber = UnityEngine.Random.Range(1, 5);



        // Each layout applies the same permutation to slots 0 to 7 and 8 to 15, so goes[k] and
        // goes[k+8] always land in matching columns. Layout 1 swaps 0 with 7 and 2 with 5, so
        // goes[0] moves to old slot 7 and goes[8] to old slot 15.
        if (randomNumber == 1)
        {
            Vector3[] posNew = new Vector3[]{
                posOld[7], posOld[1], posOld[5], posOld[3], posOld[4], posOld[2], posOld[6], posOld[0],
                posOld[15], posOld[9], posOld[13], posOld[11], posOld[12], posOld[10], posOld[14], posOld[8]
                                        };

            for (int i = 0; i < 16; i++)
            {
                goes[i].transform.localPosition = posNew[i];
            }
        }
        else if (randomNumber == 2)
        {
            // Reverses each row of eight: goes[0] takes slot 7 and goes[7] takes slot 0.
            Vector3[] posNew = new Vector3[]{
                posOld[7], posOld[6], posOld[5], posOld[4], posOld[3], posOld[2], posOld[1], posOld[0],
                posOld[15], posOld[14], posOld[13], posOld[12], posOld[11], posOld[10], posOld[9], posOld[8]
                                         };

            for (int i = 0; i < 16; i++)
            {
                goes[i].transform.localPosition = posNew[i];
            }
        }
        else if (randomNumber == 3)
        {
            // Interleaves the ends of each row in the order 0, 7, 1, 6, 2, 5, 3, 4.
            Vector3[] posNew = new Vector3[]{
                posOld[0], posOld[7], posOld[1], posOld[6], posOld[2], posOld[5], posOld[3], posOld[4],
                posOld[8],posOld[15], posOld[9], posOld[14], posOld[10], posOld[13], posOld[11], posOld[12]
                                        };

            for (int i = 0; i < 16; i++)
            {
                goes[i].transform.localPosition = posNew[i];
            }
        }
        else if (randomNumber == 4)
        {
            // Keeps the first four slots of each row and reverses the last four.
            Vector3[] posNew = new Vector3[]{
                posOld[0], posOld[1], posOld[2], posOld[3], posOld[7], posOld[6], posOld[5], posOld[4],
                posOld[8],posOld[9], posOld[10], posOld[11], posOld[15], posOld[14], posOld[13], posOld[12]
                                         };

            for (int i = 0; i < 16; i++)
            {
                goes[i].transform.localPosition = posNew[i];
            }
        }

        // Hides the first eight characters until Covercation scales them back to 1 after the intro
        // line.
        for (int i = 0; i < 8; i++)
        {
            goes[i].transform.localScale = new Vector3(0, 0, 0);
        }

        LanbetroSay_31 = GetObjectParam<AudioClip>("LanbetroSay_31");
        LanbetroSay_32 = GetObjectParam<AudioClip>("LanbetroSay_32");


        // SceneStep comes from a parameter, so the intro runs only if that parameter gives 1.
        StartCoroutine(Covercation());
    }

    void Update()
    {
        // Clicks are found with a physics raycast, so each clickable character needs a collider
        // whose object has the exact name checked below.
        if (Input.GetMouseButtonDown(0))
        {
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;

            if (Physics.Raycast(ray, out hit))
            {

                // Ignores clicks while a sound is being judged or before AudioControl reopens
                // input.
                if (clickControl == 1)
                {

                    // character9 is goes[8]; it belongs to the b group together with character10,
                    // and its pair on show is goes[0].
                    if (hit.collider.gameObject.name == "character9" && c8Control == 1)
                    {

                        Audio_b.GetComponent<AudioSource>().Stop();

                        // Example: if AudioControl played Audio_b, bcorrectClick is 1, so the sum
                        // is 2 and the click counts as a match; if Audio_p played, the sum is 1
                        // and the click is marked as a mistake.
                        bincorrectClick = 1;
                        // Locks this character until appearCharacter restores it after a mistake;
                        // after a match it stays locked for the rest of the game.
                        c8Control = 0;

                        if (bcorrectClick + bincorrectClick == 2)
                        {
                            bClickNumber++;
                            goes[0].GetComponent<UnityArmatureComponent>().animation.Play("2");
                            goes[8].GetComponent<UnityArmatureComponent>().animation.Play("4");
                        }
                        else if (bcorrectClick + bincorrectClick == 1)
                        {
                            // Read later by appearCharacter, which shows goes[0] again and unlocks
                            // this character.
                            c8Mistake = 1;
                            goes[0].GetComponent<UnityArmatureComponent>().animation.Play("1");
                            goes[8].GetComponent<UnityArmatureComponent>().animation.Play("2");
                        }
                        // Covercation judges every flag set above, so the flags must be written
                        // before this call.
                        StartCoroutine(Covercation());
                    }

                    else if (hit.collider.gameObject.name == "character10" && c9Control == 1)
                    {

                        Audio_b.GetComponent<AudioSource>().Stop();

                        bincorrectClick = 1;
                        c9Control = 0;

                        if (bcorrectClick + bincorrectClick == 2)
                        {
                            bClickNumber++;
                            goes[1].GetComponent<UnityArmatureComponent>().animation.Play("2");
                            goes[9].GetComponent<UnityArmatureComponent>().animation.Play("4");
                        }
                        else if (bcorrectClick + bincorrectClick == 1)
                        {
                            c9Mistake = 1;
                            goes[1].GetComponent<UnityArmatureComponent>().animation.Play("1");
                            goes[9].GetComponent<UnityArmatureComponent>().animation.Play("2");
                        }
                        StartCoroutine(Covercation());
                    }

                    else if (hit.collider.gameObject.name == "character11" && c10Control == 1)
                    {

                        // The p group (character11 and character12) uses animations 5 and 6 on the
                        // shown character, where the b group uses 1 and 2.
                        Audio_p.GetComponent<AudioSource>().Stop();

                        pincorrectClick = 1;
                        c10Control = 0;

                        if (pcorrectClick + pincorrectClick == 2)
                        {
                            pClickNumber++;
                            goes[2].GetComponent<UnityArmatureComponent>().animation.Play("6");
                            goes[10].GetComponent<UnityArmatureComponent>().animation.Play("4");
                        }
                        else if (pcorrectClick + pincorrectClick == 1)
                        {
                            c10Mistake = 1;
                            goes[2].GetComponent<UnityArmatureComponent>().animation.Play("5");
                            goes[10].GetComponent<UnityArmatureComponent>().animation.Play("2");

                        }
                        StartCoroutine(Covercation());
                    }
                    else if (hit.collider.gameObject.name == "character12" && c11Control == 1)
                    {
                        Audio_p.GetComponent<AudioSource>().Stop();

                        pincorrectClick = 1;
                        c11Control = 0;

                        if (pcorrectClick + pincorrectClick == 2)
                        {
                            pClickNumber++;
                            goes[3].GetComponent<UnityArmatureComponent>().animation.Play("6");
                            goes[11].GetComponent<UnityArmatureComponent>().animation.Play("4");
                        }
                        else if (pcorrectClick + pincorrectClick == 1)
                        {
                            c11Mistake = 1;
                            goes[3].GetComponent<UnityArmatureComponent>().animation.Play("5");
                            goes[11].GetComponent<UnityArmatureComponent>().animation.Play("2");
                        }

                        StartCoroutine(Covercation());
                    }
                    else if (hit.collider.gameObject.name == "character13" && c12Control == 1)
                    {

                        // The m group (character13 and character14) uses animations 9 and 10 on
                        // the shown character.
                        Audio_m.GetComponent<AudioSource>().Stop();

                        mincorrectClick = 1;
                        c12Control = 0;

                        if (mcorrectClick + mincorrectClick == 2)
                        {
                            mClickNumber++;
                            goes[4].GetComponent<UnityArmatureComponent>().animation.Play("10");
                            goes[12].GetComponent<UnityArmatureComponent>().animation.Play("4");
                        }
                        else if (mcorrectClick + mincorrectClick == 1)
                        {
                            c12Mistake = 1;
                            goes[4].GetComponent<UnityArmatureComponent>().animation.Play("9");
                            goes[12].GetComponent<UnityArmatureComponent>().animation.Play("2");
                        }

                        StartCoroutine(Covercation());
                    }

                    else if (hit.collider.gameObject.name == "character14" && c13Control == 1)
                    {
                        Audio_m.GetComponent<AudioSource>().Stop();

                        mincorrectClick = 1;
                        c13Control = 0;

                        if (mcorrectClick + mincorrectClick == 2)
                        {
                            mClickNumber++;
                            goes[5].GetComponent<UnityArmatureComponent>().animation.Play("10");
                            goes[13].GetComponent<UnityArmatureComponent>().animation.Play("4");
                        }
                        else if (mcorrectClick + mincorrectClick == 1)
                        {
                            c13Mistake = 1;
                            goes[5].GetComponent<UnityArmatureComponent>().animation.Play("9");
                            goes[13].GetComponent<UnityArmatureComponent>().animation.Play("2");
                        }

                        StartCoroutine(Covercation());
                    }

                    else if (hit.collider.gameObject.name == "character15" && c14Control == 1)
                    {
                        // The f group (character15 and character16) uses animations 13 and 14 on
                        // the shown character.
                        Audio_f.GetComponent<AudioSource>().Stop();

                        fincorrectClick = 1;
                        c14Control = 0;

                        if (fcorrectClick + fincorrectClick == 2)
                        {
                            fClickNumber++;
                            goes[6].GetComponent<UnityArmatureComponent>().animation.Play("14");
                            goes[14].GetComponent<UnityArmatureComponent>().animation.Play("4");
                        }
                        else if (fcorrectClick + fincorrectClick == 1)
                        {
                            c14Mistake = 1;
                            goes[6].GetComponent<UnityArmatureComponent>().animation.Play("13");
                            goes[14].GetComponent<UnityArmatureComponent>().animation.Play("2");
                        }

                        StartCoroutine(Covercation());

                    }

                    else if (hit.collider.gameObject.name == "character16" && c15Control == 1)
                    {

                        Audio_f.GetComponent<AudioSource>().Stop();

                        fincorrectClick = 1;
                        c15Control = 0;

                        if (fcorrectClick + fincorrectClick == 2)
                        {
                            fClickNumber++;
                            goes[7].GetComponent<UnityArmatureComponent>().animation.Play("14");
                            goes[15].GetComponent<UnityArmatureComponent>().animation.Play("4");
                        }
                        else if (fcorrectClick + fincorrectClick == 1)
                        {
                            c15Mistake = 1;
                            goes[7].GetComponent<UnityArmatureComponent>().animation.Play("13");
                            goes[15].GetComponent<UnityArmatureComponent>().animation.Play("2");
                        }

                        StartCoroutine(Covercation());

                    }



                }


            }

        }
    }

    /// <summary>
    /// Looks up direct children named character1 to character16 under character, storing each in
    /// goes[i] with its starting position; a missing child makes the .gameObject access throw.
    /// </summary>
    private GameObject[] FindAllCharacters()
    {

        for (int i = 0; i < 16; i++)
        {
            string str = "character" + (i + 1);
            GameObject obj = character.transform.Find(str).gameObject;
            goes[i] = obj;
            posOld[i] = goes[i].transform.localPosition;
        }

        return goes;
    }


    /// <summary>
    /// Shared judging step: it runs the intro when SceneStep is 1, and after any click it uses the
    /// group flags to pick the match chain or the miss chain.
    /// </summary>
    IEnumerator Covercation()

    {
        if (SceneStep == 1)

        {
            // The intro waits for the length of the clip before switching Lanbetro to animation 2,
            // so the shown characters appear only after the line ends.
            yield return new WaitForSeconds(1f);
            lanbetro.GetComponent<UnityArmatureComponent>().animation.Play("4");
            AudioSource.PlayClipAtPoint(LanbetroSay_31, transform.position);
            yield return new WaitForSeconds(LanbetroSay_31.length);
            lanbetro.GetComponent<UnityArmatureComponent>().animation.Play("2");
            // Undoes the zero scale set in Start.
            for (int i = 0; i < 8; i++)
            {
                goes[i].transform.localScale = new Vector3(1, 1, 1);
            }


            // Each group has its own animation pair for appearing and idling: b uses 3 and 4, p
            // uses 7 and 8, m uses 11 and 12, f uses 15 and 16; appearCharacter uses the same
            // pairs with the same 0.42-second gap.
            goes[0].GetComponent<UnityArmatureComponent>().animation.Play("3");
            goes[1].GetComponent<UnityArmatureComponent>().animation.Play("3");
            goes[2].GetComponent<UnityArmatureComponent>().animation.Play("7");
            goes[3].GetComponent<UnityArmatureComponent>().animation.Play("7");
            goes[4].GetComponent<UnityArmatureComponent>().animation.Play("11");
            goes[5].GetComponent<UnityArmatureComponent>().animation.Play("11");
            goes[6].GetComponent<UnityArmatureComponent>().animation.Play("15");
            goes[7].GetComponent<UnityArmatureComponent>().animation.Play("15");

            yield return new WaitForSeconds(0.42f);

            goes[0].GetComponent<UnityArmatureComponent>().animation.Play("4");
            goes[1].GetComponent<UnityArmatureComponent>().animation.Play("4");

            goes[2].GetComponent<UnityArmatureComponent>().animation.Play("8");
            goes[3].GetComponent<UnityArmatureComponent>().animation.Play("8");

            goes[4].GetComponent<UnityArmatureComponent>().animation.Play("12");
            goes[5].GetComponent<UnityArmatureComponent>().animation.Play("12");

            goes[6].GetComponent<UnityArmatureComponent>().animation.Play("16");
            goes[7].GetComponent<UnityArmatureComponent>().animation.Play("16");


            // Set before AudioControl starts so that every later call to this coroutine goes to
            // the judging branch.
            SceneStep = 2;

            // Unlocks all eight clickable characters once, before the first round.
            ResetControl1();
            StartCoroutine(AudioControl(randomAudio));

        }
        else if (SceneStep == 2)
        {
            // Blocks new clicks until AudioControl opens input again, so a second click cannot
            // change the flags during feedback.
            clickControl = 0;

            // Only one correct flag and one clicked flag exist per round, so at most one group can
            // reach 2, and that happens only when the clicked group is the one playing.
            if (bcorrectClick + bincorrectClick == 2 || fcorrectClick + fincorrectClick == 2 || mcorrectClick + mincorrectClick == 2 || pcorrectClick + pincorrectClick == 2)
            {

                AudioSource.PlayClipAtPoint(wsh4, transform.position);
                // Flags are cleared before finishNumber moves on, so the next AudioControl sets
                // only the new round's correct flag.
                ReseChect();
                finishNumber++;

                StartCoroutine(LanbetroYes());
                // This wait only delays the end of this coroutine; LanbetroYes is already running
                // and does not wait for it.
                yield return new WaitForSeconds(2);

            }

            else if (bcorrectClick + bincorrectClick == 0 || fcorrectClick + fincorrectClick == 0 || mcorrectClick + mincorrectClick == 0 || pcorrectClick + pincorrectClick == 0)
            {
                // After a wrong click two groups hold 1 and the other two hold 0, so this branch
                // handles misses; the playing sound is stopped before the feedback clip.
                Audio_b.GetComponent<AudioSource>().Stop();
                Audio_f.GetComponent<AudioSource>().Stop();
                Audio_m.GetComponent<AudioSource>().Stop();
                Audio_p.GetComponent<AudioSource>().Stop();
                AudioSource.PlayClipAtPoint(wsh2, transform.position);
                // The round is not advanced, so LanbetroNo replays the same aud entry.
                ReseChect();


                StartCoroutine(LanbetroNo());
            }


        }

    }

    /// <summary>
    /// Clears the played and clicked flags for all four groups; the click locks and mistake flags
    /// are left unchanged.
    /// </summary>
    void ReseChect()
    {
        bcorrectClick = 0;
        bincorrectClick = 0;

        fcorrectClick = 0;
        fincorrectClick = 0;

        mcorrectClick = 0;
        mincorrectClick = 0;

        pcorrectClick = 0;
        pincorrectClick = 0;


    }

    /// <summary>
    /// Called once after the intro; after that, characters are unlocked one at a time, by
    /// appearCharacter after a mistake.
    /// </summary>
    void ResetControl1()
    {
        c8Control = 1;
        c9Control = 1;
        c10Control = 1;
        c11Control = 1;
        c12Control = 1;
        c13Control = 1;
        c14Control = 1;
        c15Control = 1;

    }

    /// <summary>
    /// Plays praise and then starts appearCharacter, which restores any characters missed in
    /// earlier rounds before the next sound.
    /// </summary>
    IEnumerator LanbetroYes()
    {
        // The value is 1 to 5, one for each praise clip.
        welldoneNumber = UnityEngine.Random.Range(1, 6);

        // Covercation has already incremented finishNumber before starting this coroutine, so this
        // reads the new count.
        if (finishNumber == 0)
        {
            lanbetro.GetComponent<UnityArmatureComponent>().animation.Play("7");
        }
        else
        {
            lanbetro.GetComponent<UnityArmatureComponent>().animation.Play("9");
        }

        if (welldoneNumber == 1)

        {
            AudioSource.PlayClipAtPoint(welldone1, transform.position);
            // Waiting for the clip length keeps Lanbetro in the praise animation until the clip
            // ends.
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

        if (finishNumber == 0)
        {
            lanbetro.GetComponent<UnityArmatureComponent>().animation.Play("1");
        }
        else
        {
            lanbetro.GetComponent<UnityArmatureComponent>().animation.Play("2");
        }

        // Chains to the next step without waiting for it; appearCharacter ends by starting
        // AudioControl.
        StartCoroutine(appearCharacter());



    }

    /// <summary>
    /// Plays a random mistake clip and then repeats the round; mistaken characters stay locked,
    /// because only appearCharacter unlocks them.
    /// </summary>
    IEnumerator LanbetroNo()
    {


        // The integer overload excludes the max, so the value is 1 to 6.
        mistakeNumber = UnityEngine.Random.Range(1, 7);

        // Animation 6 or 8 depends on whether any round has been matched yet, in the same way as 7
        // or 9 in LanbetroYes.
        if (finishNumber == 0)
        {
            lanbetro.GetComponent<UnityArmatureComponent>().animation.Play("6");
        }
        else
        {
            lanbetro.GetComponent<UnityArmatureComponent>().animation.Play("8");
        }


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


        if (finishNumber == 0)
        {
            lanbetro.GetComponent<UnityArmatureComponent>().animation.Play("1");
        }
        else
        {
            lanbetro.GetComponent<UnityArmatureComponent>().animation.Play("2");
        }
        // finishNumber did not change, so AudioControl picks the same aud entry and the same group
        // again.
        StartCoroutine(AudioControl(randomAudio));



    }

    /// <summary>
    /// Restores every character marked as a mistake, one after another, waiting 0.42 seconds for
    /// each; with three mistakes, AudioControl starts after about 1.26 seconds.
    /// </summary>
    IEnumerator appearCharacter()
    {


        if (c8Mistake == 1)
        {
            // Replays the appear and idle animations on the shown pair goes[0] before its
            // clickable partner is unlocked.
            goes[0].GetComponent<UnityArmatureComponent>().animation.Play("3");
            yield return new WaitForSeconds(0.42f);
            goes[0].GetComponent<UnityArmatureComponent>().animation.Play("4");

            // Only mistaken characters are unlocked here; a character that was matched correctly
            // keeps its control at 0 and cannot be clicked again.
            c8Control = 1;
            c8Mistake = 0;

            // Animation 3 on the clickable character returns it from the mistake animation 2 that
            // Update started.
            goes[8].GetComponent<UnityArmatureComponent>().animation.Play("3");

            AudioSource.PlayClipAtPoint(wsh3, transform.position);
        }

        if (c9Mistake == 1)
        {
            goes[1].GetComponent<UnityArmatureComponent>().animation.Play("3");
            yield return new WaitForSeconds(0.42f);
            goes[1].GetComponent<UnityArmatureComponent>().animation.Play("4");

            c9Control = 1;
            c9Mistake = 0;

            goes[9].GetComponent<UnityArmatureComponent>().animation.Play("3");
            AudioSource.PlayClipAtPoint(wsh3, transform.position);
        }

        if (c10Mistake == 1)
        {
            goes[2].GetComponent<UnityArmatureComponent>().animation.Play("7");
            yield return new WaitForSeconds(0.42f);
            goes[2].GetComponent<UnityArmatureComponent>().animation.Play("8");

            c10Control = 1;
            c10Mistake = 0;

            goes[10].GetComponent<UnityArmatureComponent>().animation.Play("3");
            AudioSource.PlayClipAtPoint(wsh3, transform.position);
        }

        if (c11Mistake == 1)
        {
            goes[3].GetComponent<UnityArmatureComponent>().animation.Play("7");
            yield return new WaitForSeconds(0.42f);
            goes[3].GetComponent<UnityArmatureComponent>().animation.Play("8");

            c11Control = 1;
            c11Mistake = 0;

            goes[11].GetComponent<UnityArmatureComponent>().animation.Play("3");
            AudioSource.PlayClipAtPoint(wsh3, transform.position);
        }

        if (c12Mistake == 1)
        {
            goes[4].GetComponent<UnityArmatureComponent>().animation.Play("11");
            yield return new WaitForSeconds(0.42f);
            goes[4].GetComponent<UnityArmatureComponent>().animation.Play("12");

            c12Control = 1;
            c12Mistake = 0;

            goes[12].GetComponent<UnityArmatureComponent>().animation.Play("3");
            AudioSource.PlayClipAtPoint(wsh3, transform.position);
        }

        if (c13Mistake == 1)
        {
            goes[5].GetComponent<UnityArmatureComponent>().animation.Play("11");
            yield return new WaitForSeconds(0.42f);
            goes[5].GetComponent<UnityArmatureComponent>().animation.Play("12");

            c13Control = 1;
            c13Mistake = 0;

            goes[13].GetComponent<UnityArmatureComponent>().animation.Play("3");
            AudioSource.PlayClipAtPoint(wsh3, transform.position);
        }

        if (c14Mistake == 1)
        {
            goes[6].GetComponent<UnityArmatureComponent>().animation.Play("15");
            yield return new WaitForSeconds(0.42f);
            goes[6].GetComponent<UnityArmatureComponent>().animation.Play("16");

            c14Control = 1;
            c14Mistake = 0;

            goes[14].GetComponent<UnityArmatureComponent>().animation.Play("3");
            AudioSource.PlayClipAtPoint(wsh3, transform.position);
        }

        if (c15Mistake == 1)
        {
            goes[7].GetComponent<UnityArmatureComponent>().animation.Play("15");
            yield return new WaitForSeconds(0.42f);
            goes[7].GetComponent<UnityArmatureComponent>().animation.Play("16");

            c15Control = 1;
            c15Mistake = 0;

            goes[15].GetComponent<UnityArmatureComponent>().animation.Play("3");
            AudioSource.PlayClipAtPoint(wsh3, transform.position);
        }


        // Starts the next sound after all restores are done, because the yields above run in
        // sequence.
        StartCoroutine(AudioControl(randomAudio));




    }

    /// <summary>
    /// Picks the round's sound from aud[finishNumber], or ends the game when every group has two
    /// matches; otherwise it plays the sound, sets that group's correct flag and reopens clicks.
    /// </summary>
    public IEnumerator AudioControl(float randomAudio)
    {

        // Each table holds each value from 1 to 4 exactly twice, which fits the two clickable
        // characters in every group.
        if (randomNumber == 1)
        {
            aud = new int[]{ 1, 1, 2, 2, 3, 3, 4, 4 };
        }

        else if (randomNumber == 2)
        {
            aud = new int[] { 4, 4, 3, 3, 2, 2, 1, 1 };
        }

        else if (randomNumber == 3)
        {
            aud = new int[] { 4, 1, 2, 3, 1, 2, 3, 4 };
        }

        else if (randomNumber == 4)
        {
            aud = new int[] { 1, 3, 1, 4, 2, 3, 2, 4 };
        }

        // Example: randomNumber 3 and finishNumber 2 give aud[2] = 2, so Audio_p plays. If
        // finishNumber is above 7, the passed value is kept.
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
            randomAudio = aud[7];
        }

        // Eight matches with two per group is the end state; randomAudio is set to 0 so that no
        // group sound starts.
        if (bClickNumber == 2 && fClickNumber == 2 && mClickNumber == 2 && pClickNumber == 2)
        {
            randomAudio = 0;

            // Ending sequence: the closing line plays, the game-over object is shown, finishGames
            // is broadcast, and after 4 seconds the Loading scene is loaded with Main_Scene stored
            // in CommonData.curGameName.
            if (finishNumber == 8)
            {
                lanbetro.GetComponent<UnityArmatureComponent>().animation.Play("4");
                AudioSource.PlayClipAtPoint(LanbetroSay_32, transform.position);
                yield return new WaitForSeconds(LanbetroSay_32.length);
                lanbetro.GetComponent<UnityArmatureComponent>().animation.Play("2");
                _gameOver.SetActive(true);
                Messenger.Broadcast("finishGames");
                yield return new WaitForSeconds(4);
                CommonData.curGameName = "Main_Scene";
                SceneManager.LoadScene("Loading");
            }
        }

        // Waits one frame before the sound starts.
        yield return null;


        // The mapping here (1 b, 2 p, 3 m, 4 f) must match the groups of character names checked
        // in Update, or correct clicks would be judged as misses.
        if (randomAudio == 1)
        {
            Audio_b.GetComponent<AudioSource>().Play();
            // Paired with bincorrectClick from Update; ReseChect clears it after each judgement.
            bcorrectClick = 1;
        }

        else if (randomAudio == 2)
        {
            Audio_p.GetComponent<AudioSource>().Play();
            pcorrectClick = 1;
        }
        else if (randomAudio == 3)
        {
            Audio_m.GetComponent<AudioSource>().Play();
            mcorrectClick = 1;
        }
        else if (randomAudio == 4)
        {
            Audio_f.GetComponent<AudioSource>().Play();
            fcorrectClick = 1;
        }

        // The half-second delay stops a click from landing in the same moment the sound starts;
        // clicks are ignored until clickControl is 1.
        yield return new WaitForSeconds(0.5f);

        clickControl = 1;


    }



}
