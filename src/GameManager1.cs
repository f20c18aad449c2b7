/*
 * Runs a sound-matching round in a Unity scene. Start finds sixteen children of "character",
 * shuffles them into one of four layouts and starts a spoken intro; appearyhc then shows them and
 * starts the first sound. AudioControl plays one of four sources and marks that group's "correct"
 * flag; a click in Update marks the clicked group's "incorrect" flag, and Covercation compares the
 * pair sums. A match hides the clicked figure, praises and moves to the next sound; a mismatch
 * scolds and replays the same sound. After eight matches, two per group, a closing line plays and
 * a video scene is loaded, with all state shared through the public float fields.
 */
using UnityEngine;
using System.Collections;
using DragonBones;

//声音教材


public class GameManager1 : ILMonoBehaviour {
    public float SceneNumber;
    /// <summary>
    /// Selects the branch in Covercation: 1 plays the intro and 2 checks an answer; appearyhc sets
    /// it to 2 once the figures are shown.
    /// </summary>
    public float SceneStep;
    /// <summary>
    /// Seconds used both for the fly-away move in MoveCharacter and for the wait in Covercation
    /// before the answer count goes up, so the count changes after the figure has left.
    /// </summary>
    public float delayTime;
    /// <summary>
    /// Layout code from 1 to 4 chosen in Start; AudioControl reads the same value to pick its sound
    /// order, so each layout is paired with one fixed order.
    /// </summary>
    public float randomNumber;
    /// <summary>
    /// Passed into AudioControl, whose parameter of the same name shadows this field, so the picks
    /// made there never change the field.
    /// </summary>
    public float randomAudio;
    /// <summary>
    /// Number of correct answers so far; AudioControl uses it as the index into aud, and the value
    /// 8 ends the round.
    /// </summary>
    public float finishNumber;
    /// <summary>
    /// Random pick from 1 to 5 of the praise clip in LanbetroYes.
    /// </summary>
    public float welldoneNumber;
    /// <summary>
    /// Random pick from 1 to 6 of the mistake clip in LanbetroNo.
    /// </summary>
    public float mistakeNumber;


    /// <summary>
    /// Set to 1 by AudioControl for the group whose sound is playing; at most one group is set per
    /// round because ReseChect clears all eight before the next sound.
    /// </summary>
    public float bcorrectClick = 0;
    public float fcorrectClick = 0;
    public float mcorrectClick = 0;
    public float pcorrectClick = 0;

    /// <summary>
    /// Set to 1 by Update for the group of the clicked figure, whatever the outcome, so a pair sum
    /// of 2 means the click matched the sound and 1 means it did not.
    /// </summary>
    public float bincorrectClick = 0;
    public float fincorrectClick = 0;
    public float mincorrectClick = 0;
    public float pincorrectClick = 0;

    public float bClickControl = 0;
    public float fClickControl = 0;
    public float mClickControl = 0;
    public float pClickControl = 0;

    /// <summary>
    /// Correct picks per group; each group owns two clickable figures, so a group tops out at 2 and
    /// AudioControl ends the round when all four reach it.
    /// </summary>
    public float bClickNumber =0;
    public float fClickNumber =0;
    public float mClickNumber =0;
    public float pClickNumber =0;

    /// <summary>
    /// Input gate read by Update: Covercation sets it to 0 as feedback starts and AudioControl sets
    /// it back to 1 half a second after a sound starts.
    /// </summary>
    public float clickControl = 0;
    /// <summary>
    /// Per-figure click enable for goes[8] to goes[15]; the number follows the goes index, so
    /// c8Control guards the child named "character9". Cleared on any click and restored only for
    /// mismatched figures by appearCharacter, so a matched figure cannot be clicked again.
    /// </summary>
    public float c8Control = 0;
    public float c9Control = 0;
    public float c10Control = 0;
    public float c11Control = 0;
    public float c12Control = 0;
    public float c13Control = 0;
    public float c14Control = 0;
    public float c15Control = 0;

    /// <summary>
    /// Marks a figure clicked in a mismatch, so appearCharacter replays its partner's appear
    /// animation and re-enables it after the next correct answer.
    /// </summary>
    public float c8Mistake = 0;
    public float c9Mistake = 0;
    public float c10Mistake = 0;
    public float c11Mistake = 0;
    public float c12Mistake = 0;
    public float c13Mistake = 0;
    public float c14Mistake = 0;
    public float c15Mistake = 0;


    /// <summary>
    /// Teacher figure whose animations follow every spoken line; found by name in Start.
    /// </summary>
    public GameObject lanbetro;//teacher
    public GameObject character;

    /// <summary>
    /// Filled by FindAllCharacters with children "character1" to "character16" at indexes 0 to 15;
    /// indexes 0 to 7 only animate, and 8 to 15 are the clickable figures, each paired with the one
    /// eight places lower.
    /// </summary>
    private GameObject[] goes;
    /// <summary>
    /// Local positions captured before the shuffle, used as the source slots for every layout.
    /// </summary>
    private Vector3[] posOld;
    /// <summary>
    /// Sound order for the chosen layout, one code per answer, rebuilt on every AudioControl call.
    /// </summary>
    public int[] aud;

    //Audio模块
    public GameObject Audio_b;
    public GameObject Audio_f;
    public GameObject Audio_m;
    public GameObject Audio_p;
    //--------
    public AudioClip LanbetroSay_11;
    public AudioClip LanbetroSay_12;
    /// <summary>
    /// Praise clips, one picked at random in LanbetroYes.
    /// </summary>
    public AudioClip welldone1;
    public AudioClip welldone2;
    public AudioClip welldone3;
    public AudioClip welldone4;
    public AudioClip welldone5;
    /// <summary>
    /// Mistake clips, one picked at random in LanbetroNo.
    /// </summary>
    public AudioClip mistake1;
    public AudioClip mistake2;
    public AudioClip mistake3;
    public AudioClip mistake4;
    public AudioClip mistake5;
    public AudioClip mistake6;
    /// <summary>
    /// character2 plays on a match and character1 on a mismatch, each together with a second clip.
    /// </summary>
    public AudioClip character1;
    public AudioClip character2;
    public AudioClip character3;
    /// <summary>
    /// yhc3 plays with a match, yhc2 with a mismatch, and yhcfly when a matched figure finishes its
    /// fly-away move.
    /// </summary>
    public AudioClip yhc2;
    public AudioClip yhc3;
    public AudioClip yhcfly;
    /// <summary>
    /// Order matters here: FindAllCharacters must fill goes and posOld before the shuffle reads
    /// them, and the clips must be loaded before any coroutine that plays them starts.
    /// </summary>
    void Start() {
        goes = new GameObject[24];
        posOld = new Vector3[24];
        aud = new int[8];

        SceneNumber = GetFloatParam("SceneNumber", 0);//读取Unity中要提前设置的参数
        SceneStep = GetFloatParam("SceneStep", 0);
        delayTime = GetFloatParam("delayTime", 0);
        randomNumber = GetFloatParam("randomNumber", 0);
        randomAudio = GetFloatParam("randomAudio", 0);
        finishNumber = GetFloatParam("finishNumber", 0);

        // Both objects must exist in the scene under these exact names; FindAllCharacters searches
        // only below character.
        character = GameObject.Find("character").gameObject;
        lanbetro = GameObject.Find("lanbetro").gameObject;

        //Unity中Get声音文件
        Audio_b = GetObjectParam<GameObject>("Audio_b");
        Audio_f = GetObjectParam<GameObject>("Audio_f");
        Audio_m = GetObjectParam<GameObject>("Audio_m");
        Audio_p = GetObjectParam<GameObject>("Audio_p");

        welldone1 = this.GetObjectParam<AudioClip>("welldone1");
        welldone2 = this.GetObjectParam<AudioClip>("welldone2");
        welldone3 = this.GetObjectParam<AudioClip>("welldone3");
        welldone4 = this.GetObjectParam<AudioClip>("welldone4");
        welldone5 = this.GetObjectParam<AudioClip>("welldone5");

        mistake1 = this.GetObjectParam<AudioClip>("mistake1");
        mistake2 = this.GetObjectParam<AudioClip>("mistake2");
        mistake3 = this.GetObjectParam<AudioClip>("mistake3");
        mistake4 = this.GetObjectParam<AudioClip>("mistake4");
        mistake5 = this.GetObjectParam<AudioClip>("mistake5");
        mistake6 = this.GetObjectParam<AudioClip>("mistake6");

        character1 = this.GetObjectParam<AudioClip>("character1");
        character2 = this.GetObjectParam<AudioClip>("character2");
        character3 = this.GetObjectParam<AudioClip>("character3");
        yhc3 = this.GetObjectParam<AudioClip>("yhc3");
        yhc2 = this.GetObjectParam<AudioClip>("yhc2");
        yhcfly = this.GetObjectParam<AudioClip>("yhcfly");
        FindAllCharacters();
        // The integer overload excludes the upper bound, so the layout is 1, 2, 3 or 4, and each
        // branch below handles one of them. Both rows of eight use the same pattern offset by
        // eight, so whenever goes[i] takes posOld[k], goes[i+8] takes posOld[k+8] and each
        // clickable figure stays under its partner.
        randomNumber = Random.Range(1, 5);
        if (randomNumber == 1) {
            // Layout 1 keeps every figure in its captured slot.
            Vector3[] newOne = {   posOld[0],posOld[1],posOld[2],posOld[3],posOld[4],posOld[5],posOld[6],posOld[7],
                                   posOld[8],posOld[9],posOld[10], posOld[11],posOld[12],posOld[13],posOld[14],posOld[15],};
            for (int i = 0; i < 16; i++) {
                goes[i].transform.localPosition = newOne[i];
            }
        }
        else if (randomNumber == 2) {
            // Layout 2 reverses each row of eight, so goes[0] moves to posOld[7] and goes[7] to
            // posOld[0].
            Vector3[] newTwo = {   posOld[7],posOld[6],posOld[5],posOld[4],posOld[3],posOld[2],posOld[1],posOld[0],
                                   posOld[15],posOld[14],posOld[13],posOld[12],posOld[11],posOld[10], posOld[9],posOld[8],};
            for (int i = 0; i < 16; i++) {
                goes[i].transform.localPosition = newTwo[i];
            }
        }
        else if (randomNumber == 3) {
            // Layout 3 interleaves the row from both ends: goes[1] takes posOld[7], goes[2] takes
            // posOld[1] and goes[3] takes posOld[6].
            Vector3[] newThree = { posOld[0],posOld[7],posOld[1],posOld[6],posOld[2],posOld[5],posOld[3],posOld[4],                                   
                                   posOld[8],posOld[15],posOld[9],posOld[14], posOld[10],posOld[13],posOld[11],posOld[12],};
            for (int i = 0; i < 16; i++) {
                goes[i].transform.localPosition = newThree[i];
            }
        }
        else if (randomNumber == 4) {
            // Layout 4 keeps the first four slots of each row and reverses the last four, so
            // goes[4] takes posOld[7].
            Vector3[] newFour = { posOld[0],posOld[1],posOld[2],posOld[3],posOld[7],posOld[6],posOld[5],posOld[4],
                                  posOld[8],posOld[9],posOld[10],posOld[11],posOld[15],posOld[14],posOld[13], posOld[12],};
            for (int i = 0; i < 16; i++) {
                goes[i].transform.localPosition = newFour[i];
            }
        }
        LanbetroSay_11 = this.GetObjectParam<AudioClip>("LanbetroSay_11");
        LanbetroSay_12 = this.GetObjectParam<AudioClip>("LanbetroSay_12");
        // The coroutine runs up to its first yield inside this call; in step 1 that is the
        // one-second wait, so the hiding loop below takes effect before the intro starts.
        StartCoroutine(Covercation());

        // Hides all sixteen figures at zero scale; appearyhc restores them after the intro.
        for (int i = 0; i < 16; i++) {
            goes[i].transform.localScale = new Vector3(0, 0, 0);
        }
    }

    /// <summary>
    /// Shows the figures after the intro: the first eight switch to full scale at once, while the
    /// clickable eight grow for time seconds. Each frame moves the scale toward 1 by the fraction
    /// dur / time of the remaining distance; once dur passes time the fraction clamps to 1, so the
    /// last frame lands exactly on full scale. The first sound and the click flags are set up only
    /// after the growth ends.
    /// </summary>
    private IEnumerator appearyhc(float time) {
        float dur = 0;
        for (int i = 0; i < 8; i++) {
            goes[i].transform.localScale = new Vector3(1, 1, 1);
        }
        // Partners of the same group play the same appear animation; appearCharacter uses these
        // same pairs of names to bring a partner back after a mismatch.
        goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
        goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
        goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("7", -1);
        goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("7", -1);
        goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("11", -1);
        goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("11", -1);
        goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("15", -1);
        goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("15", -1);
        while (dur<=time) {
            dur = dur + Time.deltaTime;
            for (int i = 8; i < 16; i++) {
                goes[i].transform.localScale = Vector3.Lerp(goes[i].transform.localScale, new Vector3(1, 1, 1), dur / time);
            }
            yield return null;
        }
        // Switches each partner pair to the animation that follows its appear animation, the same
        // "3" to "4" style step used in appearCharacter.
        goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("4", -1);
        goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("4", -1);
        goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("8", -1);
        goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("8", -1);
        goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("12", -1);
        goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("12", -1);
        goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("16", -1);
        goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("16", -1);
        // AudioControl runs in this call until its first yield, so the sound code is chosen before
        // the step changes; clicks stay blocked until it sets clickControl to 1 half a second
        // later.
        StartCoroutine(AudioControl(randomAudio));
        SceneStep = 2;
        ResetControl1();
    }

    /// <summary>
    /// Drives the dialogue: in step 1 it plays the intro and starts appearyhc, and in step 2 it is
    /// started by every click to judge the answer from the flag sums and start the praise or
    /// mistake sequence.
    /// </summary>
    private IEnumerator Covercation() {
        if (SceneStep == 1) {
            yield return new WaitForSeconds(1);
            lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
            AudioSource.PlayClipAtPoint(LanbetroSay_11, transform.position);           
            yield return new WaitForSeconds(LanbetroSay_11.length);
            lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("1", -1);
            StartCoroutine(appearyhc(1f));
        }
        else if (SceneStep == 2) {
            // Blocks further clicks while the feedback plays; only AudioControl reopens input.
            clickControl = 0;
            // A match leaves one pair at 2. Example: sound b sets bcorrectClick, a click on
            // character9 sets bincorrectClick, and b sums to 2.
            if (bcorrectClick + bincorrectClick == 2 || fcorrectClick + fincorrectClick == 2 || mcorrectClick + mincorrectClick == 2 || pcorrectClick + pincorrectClick == 2) {
                AudioSource.PlayClipAtPoint(character2, transform.position);
                AudioSource.PlayClipAtPoint(yhc3, transform.position);
                ReseChect();
                // The first answer uses a different teacher animation from later ones; LanbetroYes
                // and LanbetroNo repeat this finishNumber test.
                if (finishNumber == 0) {
                    lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("10", -1);
                }                  
                else {
                    lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("11", -1);
                }                  
                // Waiting delayTime lets MoveCharacter finish the fly-away before the count goes
                // up and the next sound is chosen from it.
                yield return new WaitForSeconds(delayTime);
                finishNumber = finishNumber + 1;
                StartCoroutine(LanbetroYes());
            }
            else if ((bcorrectClick + bincorrectClick == 0) || (fcorrectClick + fincorrectClick == 0) || (mcorrectClick + mincorrectClick == 0) || (pcorrectClick + pincorrectClick == 0)) {
                // Stops whichever group sound is still playing so the mistake clips are heard
                // alone.
                Audio_b.GetComponent<AudioSource>().Stop();
                Audio_f.GetComponent<AudioSource>().Stop();
                Audio_m.GetComponent<AudioSource>().Stop();
                Audio_p.GetComponent<AudioSource>().Stop();
                AudioSource.PlayClipAtPoint(yhc2, transform.position);
                AudioSource.PlayClipAtPoint(character1, transform.position);
                // Clears the flags now; ResetAnimation later replays the same sound, and
                // AudioControl sets the correct flag again.
                ReseChect();
                StartCoroutine(LanbetroNo());
            }
        }
    }

    /// <summary>
    /// Clears all eight match flags so the next sound and click are compared from zero; without it,
    /// sums from an earlier round would mix into the next test.
    /// </summary>
    private void ReseChect() {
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
    /// A left click casts a ray from the main camera, so only figures with colliders can be hit.
    /// Every branch follows the same steps: stop the group sound, mark the group, disable the
    /// figure, then show either the fly-away or the mistake animation, and start Covercation to
    /// judge.
    /// </summary>
    void Update() {
        if (Input.GetMouseButtonDown(0)) {
            Ray cRay = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit cHit;
            if (Physics.Raycast(cRay, out cHit)) {
                // Input counts only while AudioControl has opened the gate; a click on a figure
                // whose own flag is 0 falls through every branch and does nothing.
                if (clickControl == 1) {
                    // "character9" is goes[8], partnered with goes[0] in group b.
                    if (cHit.collider.gameObject.name == "character9" && c8Control == 1) {
                        Audio_b.GetComponent<AudioSource>().Stop();
                        bincorrectClick = 1;
                        c8Control = 0;
                        // Match: the partner plays "2", the figure plays "3" and flies to the
                        // fixed corner position, and the group count goes up.
                        if (bcorrectClick + bincorrectClick == 2) {
                            bClickNumber = bClickNumber + 1;
                            goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
                            goes[8].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
                            GameObject go = goes[8];
                            Vector3 startPos = goes[8].transform.localPosition;
                            Vector3 endPos = new Vector3(-2.3f, -2.3f, 0);
                            // The local position is set to the end point before MoveCharacter
                            // runs. MoveCharacter moves transform.localPosition from startPos to endPos
                            // over delayTime and then hides the object.
                            goes[8].transform.localPosition = endPos;
                            StartCoroutine(MoveCharacter(go, startPos, endPos, delayTime));
                        }
                        else if (bcorrectClick + bincorrectClick == 1) {
                            c8Mistake = 1;
                            goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("1", -1);
                            goes[8].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
                            StartCoroutine(ResetAnimation(goes[8]));
                        }
                        // Covercation runs to its first yield in this call, so the flags are
                        // judged and cleared in the same frame as the click.
                        StartCoroutine(Covercation());
                    }
                    else if (cHit.collider.gameObject.name == "character10" && c9Control == 1) {
                        Audio_b.GetComponent<AudioSource>().Stop();
                        bincorrectClick = 1;
                        c9Control = 0;
                        if (bcorrectClick + bincorrectClick == 2) {
                            bClickNumber=bClickNumber+1;
                            goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
                            goes[9].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
                            GameObject go = goes[9];
                            Vector3 startPos = goes[9].transform.localPosition;
                            Vector3 endPos = new Vector3(-2.3f, -2.3f, 0);
                            goes[9].transform.localPosition = endPos;
                            StartCoroutine(MoveCharacter(go, startPos, endPos, delayTime));
                        }
                        else if (bcorrectClick + bincorrectClick == 1) {
                            c9Mistake = 1;
                            goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("1", -1);
                            goes[9].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
                            StartCoroutine(ResetAnimation(goes[9]));
                        }
                        StartCoroutine(Covercation());
                    }
                    else if (cHit.collider.gameObject.name == "character11" && c10Control == 1) {
                        Audio_p.GetComponent<AudioSource>().Stop();
                        pincorrectClick = 1;
                        c10Control = 0;
                        if (pcorrectClick + pincorrectClick == 2) {
                            pClickNumber = pClickNumber + 1;
                            goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("6", -1);
                            goes[10].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
                            GameObject go = goes[10];
                            Vector3 startPos = goes[10].transform.localPosition;
                            Vector3 endPos = new Vector3(-2.3f, -2.3f, 0);
                            goes[10].transform.localPosition = endPos;
                            StartCoroutine(MoveCharacter(go, startPos, endPos, delayTime));
                        }
                        else if (pcorrectClick + pincorrectClick == 1) {
                            c10Mistake = 1;
                            goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("5", -1);
                            goes[10].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
                            StartCoroutine(ResetAnimation(goes[10]));
                        }
                        StartCoroutine(Covercation());
                    }
                    else if (cHit.collider.gameObject.name == "character12" && c11Control == 1) {
                        Audio_p.GetComponent<AudioSource>().Stop();
                        pincorrectClick = 1;
                        c11Control = 0;
                        if (pcorrectClick + pincorrectClick == 2) {
                            pClickNumber = pClickNumber + 1;
                            goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("6", -1);
                            goes[11].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
                            GameObject go = goes[11];
                            Vector3 startPos = goes[11].transform.localPosition;
                            Vector3 endPos = new Vector3(-2.3f, -2.3f, 0);
                            goes[11].transform.localPosition = endPos;
                            StartCoroutine(MoveCharacter(go, startPos, endPos, delayTime));
                        }
                        else if (pcorrectClick + pincorrectClick == 1) {
                            c11Mistake = 1;
                            goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("5", -1);
                            goes[11].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
                            StartCoroutine(ResetAnimation(goes[11]));
                        }
                        StartCoroutine(Covercation());
                    }
                    else if (cHit.collider.gameObject.name == "character13" && c12Control == 1) {
                        Audio_m.GetComponent<AudioSource>().Stop();
                        mincorrectClick = 1;
                        c12Control = 0;
                        if (mcorrectClick + mincorrectClick == 2) {
                            mClickNumber = mClickNumber + 1;
                            goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("10", -1);
                            goes[12].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
                            GameObject go = goes[12];
                            Vector3 startPos = goes[12].transform.localPosition;
                            Vector3 endPos = new Vector3(-2.3f, -2.3f, 0);
                            goes[12].transform.localPosition = endPos;
                            StartCoroutine(MoveCharacter(go, startPos, endPos, delayTime));
                        }
                        else if (mcorrectClick + mincorrectClick == 1) {
                            c12Mistake = 1;
                            goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("9", -1);
                            goes[12].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
                            StartCoroutine(ResetAnimation(goes[12]));
                        }
                        StartCoroutine(Covercation());
                    }
                    else if (cHit.collider.gameObject.name == "character14" && c13Control == 1) {
                        Audio_m.GetComponent<AudioSource>().Stop();
                        mincorrectClick = 1;
                        c13Control = 0;
                        if (mcorrectClick + mincorrectClick == 2) {
                            mClickNumber = mClickNumber + 1;
                            goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("10", -1);
                            goes[13].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
                            GameObject go = goes[13];
                            Vector3 startPos = goes[13].transform.localPosition;
                            Vector3 endPos = new Vector3(-2.3f, -2.3f, 0);
                            goes[13].transform.localPosition = endPos;
                            StartCoroutine(MoveCharacter(go, startPos, endPos, delayTime));
                        }
                        else if (mcorrectClick + mincorrectClick == 1) {
                            c13Mistake = 1;
                            goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("9", -1);
                            goes[13].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
                            StartCoroutine(ResetAnimation(goes[13]));
                        }
                        StartCoroutine(Covercation());
                    }
                    else if (cHit.collider.gameObject.name == "character15" && c14Control == 1) {
                        Audio_f.GetComponent<AudioSource>().Stop();
                        fincorrectClick = 1;
                        c14Control = 0;
                        if (fcorrectClick + fincorrectClick == 2) {
                            fClickNumber = fClickNumber + 1;
                            goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("14", -1);
                            goes[14].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
                            GameObject go = goes[14];
                            Vector3 startPos = goes[14].transform.localPosition;
                            Vector3 endPos = new Vector3(-2.3f, -2.3f, 0);
                            goes[14].transform.localPosition = endPos;
                            StartCoroutine(MoveCharacter(go, startPos, endPos, delayTime));
                        }
                        else if (fcorrectClick + fincorrectClick == 1) {
                            c14Mistake = 1;
                            goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("13", -1);
                            goes[14].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
                            StartCoroutine(ResetAnimation(goes[14]));
                        }
                        StartCoroutine(Covercation());
                    }
                    else if (cHit.collider.gameObject.name == "character16" && c15Control == 1) {
                        Audio_f.GetComponent<AudioSource>().Stop();
                        fincorrectClick = 1;
                        c15Control = 0;
                        if (fcorrectClick + fincorrectClick == 2) {
                            fClickNumber = fClickNumber + 1;
                            goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("14", -1);
                            goes[15].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
                            GameObject go = goes[15];
                            Vector3 startPos = goes[15].transform.localPosition;
                            Vector3 endPos = new Vector3(-2.3f, -2.3f, 0);
                            goes[15].transform.localPosition = endPos;
                            StartCoroutine(MoveCharacter(go, startPos, endPos, delayTime));
                        }
                        else if (fcorrectClick + fincorrectClick == 1) {
                            c15Mistake = 1;
                            goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("13", -1);
                            goes[15].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
                            StartCoroutine(ResetAnimation(goes[15]));
                        }
                        StartCoroutine(Covercation());
                    }
                }
            }
        }
    }

    /// <summary>
    /// Enables all eight clickable figures; called once from appearyhc, after which each flag is
    /// cleared on click and restored only by appearCharacter.
    /// </summary>
    private void ResetControl1() {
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
    /// After a mismatch, waits 1.88 seconds for the mistake animation, returns the figure to "1"
    /// and replays the sound. AudioControl picks it again from finishNumber, which a mismatch does
    /// not change, so the same group sound repeats and its correct flag is set again.
    /// </summary>
    private IEnumerator ResetAnimation(GameObject obj) {
        yield return new WaitForSeconds(1.88f);
        obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("1", -1);
        StartCoroutine(AudioControl(randomAudio));
    }

    //控制有动画的角色的移动
    
    private IEnumerator MoveCharacter(GameObject obj, Vector3 startPos, Vector3 endPos, float time) {
        float dur = 0;
        while (dur <= time) {
            dur += Time.deltaTime;
            obj.transform.localPosition = Vector3.Lerp(startPos, endPos, dur / time);
            yield return null;
        }
        obj.SetActive(false);
        AudioSource.PlayClipAtPoint(yhcfly, transform.position);
    }


//LanbetroYes
private IEnumerator LanbetroYes() {
        // Integer overload, so the value is 1 to 5 and exactly one praise branch below runs.
        welldoneNumber = Random.Range(1, 6);
        if (finishNumber == 0) {
            lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("7", -1);
        }
        else {
            lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("9", -1);
        }

        // Each branch waits for its clip length, so the next sound is not started over the praise.
        if (welldoneNumber == 1) {
            AudioSource.PlayClipAtPoint(welldone1, transform.position);
            yield return new WaitForSeconds(welldone1.length);
        }
        else if (welldoneNumber == 2) {
            AudioSource.PlayClipAtPoint(welldone2, transform.position);
            yield return new WaitForSeconds(welldone2.length);
        }
        else if (welldoneNumber == 3) {
            AudioSource.PlayClipAtPoint(welldone3, transform.position);
            yield return new WaitForSeconds(welldone3.length);
        }
        else if (welldoneNumber == 4) {
            AudioSource.PlayClipAtPoint(welldone4, transform.position);
            yield return new WaitForSeconds(welldone4.length);
        }
        else if (welldoneNumber == 5) {
            AudioSource.PlayClipAtPoint(welldone5, transform.position);
            yield return new WaitForSeconds(welldone5.length);
        }
        if (finishNumber == 0) {
            lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("1", -1);
        }
        else {
            lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
        }
        // Both coroutines run side by side: mismatched figures reappear one after another while
        // the next sound is picked and played.
        StartCoroutine(appearCharacter());
        StartCoroutine(AudioControl(randomAudio));
        
    }

    //LanbetroNo
    private IEnumerator LanbetroNo() {
        // Integer overload, so the value is 1 to 6, matching the six mistake clips. This sequence
        // starts no new sound; ResetAnimation does that after its own delay.
        mistakeNumber = Random.Range(1, 7);
        if (finishNumber == 0) {
            lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("6", -1);
        }
        else {
            lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("8", -1);
        }
        if (mistakeNumber == 1) {
            AudioSource.PlayClipAtPoint(mistake1, transform.position);
            yield return new WaitForSeconds(mistake1.length);
        }
        else if (mistakeNumber == 2) {
            AudioSource.PlayClipAtPoint(mistake2, transform.position);
            yield return new WaitForSeconds(mistake2.length);
        }
        else if (mistakeNumber == 3) {
            AudioSource.PlayClipAtPoint(mistake3, transform.position);
            yield return new WaitForSeconds(mistake3.length);
        }
        else if (mistakeNumber == 4) {
            AudioSource.PlayClipAtPoint(mistake4, transform.position);
            yield return new WaitForSeconds(mistake4.length);
        }
        else if (mistakeNumber == 5) {
            AudioSource.PlayClipAtPoint(mistake5, transform.position);
            yield return new WaitForSeconds(mistake5.length);
        } else if (mistakeNumber == 6) {
            AudioSource.PlayClipAtPoint(mistake6, transform.position);
            yield return new WaitForSeconds(mistake6.length);
        }
        if (finishNumber == 0) {
            lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("1", -1);
        }
        else {
            lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
        }
    }

    /// <summary>
    /// Brings back every figure flagged by a mismatch, one at a time: the partner replays its
    /// appear animation, and 0.42 seconds later its follow-up animation. Then the click flag is
    /// restored and the mark cleared. The waits add up, so three flagged figures take about 1.26
    /// seconds, and each stays unclickable until its turn even if clickControl is already 1.
    /// </summary>
    private IEnumerator appearCharacter() {
        if (c8Mistake == 1) {
            goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
            yield return new WaitForSeconds(0.42f);
            goes[0].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("4", -1);
            c8Control = 1;
            c8Mistake = 0;
        }
        if (c9Mistake == 1) {
            goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("3", -1);
            yield return new WaitForSeconds(0.42f);
            goes[1].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("4", -1);
            c9Control = 1;
            c9Mistake = 0;
        }
        if (c10Mistake == 1) {
            goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("7", -1);
            yield return new WaitForSeconds(0.42f);
            goes[2].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("8", -1);
            c10Control = 1;
            c10Mistake = 0;
        }
        if (c11Mistake == 1) {
            goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("7", -1);
            yield return new WaitForSeconds(0.42f);
            goes[3].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("8", -1);
            c11Control = 1;
            c11Mistake = 0;
        }
        if (c12Mistake == 1) {
            goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("11", -1);
            yield return new WaitForSeconds(0.42f);
            goes[4].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("12", -1);
            c12Control = 1;
            c12Mistake = 0;
        }
        if (c13Mistake == 1) {
            goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("11", -1);
            yield return new WaitForSeconds(0.42f);
            goes[5].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("12", -1);
            c13Control = 1;
            c13Mistake = 0;
        }
        if (c14Mistake == 1) {
            goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("15", -1);
            yield return new WaitForSeconds(0.42f);
            goes[6].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("16", -1);
            c14Control = 1;
            c14Mistake = 0;
        }
        if (c15Mistake == 1) {
            goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("15", -1);
            yield return new WaitForSeconds(0.42f);
            goes[7].GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("16", -1);
            c15Control = 1;
            c15Mistake = 0;
        }
    }

    //控制挑出来的正确答案的声音播放顺序
    public IEnumerator AudioControl(float randomAudio) {
        // Each order holds every code exactly twice, one for each of the two figures in a group,
        // so eight correct answers use up all eight figures.
        if (randomNumber == 1) { aud = new int[8] { 1, 1, 2, 2, 3, 3, 4, 4 }; }
        else if (randomNumber == 2) { aud = new int[8] { 4, 4, 3, 3, 2, 2, 1, 1 }; }
        else if (randomNumber == 3) { aud = new int[8] { 4, 1, 2, 3, 1, 2, 3, 4 }; }
        else if (randomNumber == 4) { aud = new int[8] { 1, 3, 1, 4, 2, 3, 2, 4 }; }
        // finishNumber picks the slot. Example: layout 3 with finishNumber 2 gives aud[2] = 2, so
        // Audio_p plays and pcorrectClick is set. For finishNumber 8 or more no slot is taken, and
        // the passed-in value stays.
        if (finishNumber == 0) {
            randomAudio = aud[0];
        } else
            if (finishNumber == 1) {
            randomAudio = aud[1];
        }else
            if (finishNumber == 2) {
            randomAudio = aud[2];
        }
        else if (finishNumber == 3) {
            randomAudio = aud[3];
        }
        else if (finishNumber == 4) {
            randomAudio = aud[4];
        }
        else if (finishNumber == 5) {
            randomAudio = aud[5];
        }
        else if (finishNumber == 6) {
            randomAudio = aud[6];
        }
        else if (finishNumber == 7) {
            randomAudio = aud[7];
        }
        // All four groups fully matched: the code is set to 0 so no sound plays below, and only
        // when finishNumber is 8 does the closing line play, followed by the call that loads the
        // video and the next scene.
        if (bClickNumber == 2 && fClickNumber == 2 && mClickNumber == 2 && pClickNumber == 2) {
            randomAudio = 0;
            if (finishNumber == 8) {
                lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("4", -1);
                AudioSource.PlayClipAtPoint(LanbetroSay_12,transform.position);
                yield return new WaitForSeconds(LanbetroSay_12.length);
                lanbetro.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("2", -1);
                LevelManager.getInstance().LoadVideoScene("scene_1.mp4","scene_2");
            }
        }
        // One frame passes before the sound starts.
        yield return null;


        if (randomAudio == 1) {
            Audio_b.GetComponent<AudioSource>().Play();
            bcorrectClick = 1;
        }
        else if (randomAudio == 2) {
            Audio_p.GetComponent<AudioSource>().Play();
            pcorrectClick = 1;
        }
        else if (randomAudio == 3) {
            Audio_m.GetComponent<AudioSource>().Play();
            mcorrectClick = 1;
        }
        else if (randomAudio == 4) {
            Audio_f.GetComponent<AudioSource>().Play();
            fcorrectClick = 1;
        }
        // Clicks stay blocked for half a second after the sound starts.
        yield return new WaitForSeconds(0.5f);
        clickControl = 1;
    }

    /// <summary>
    /// Fills goes and posOld for indexes 0 to 15 from children "character1" to "character16" found
    /// under character. The positions are read before Start shuffles anything, so they give the
    /// original slots. A missing child makes Transform.Find return null, and the .gameObject access
    /// then throws. Start does not use the returned array.
    /// </summary>
    private GameObject[] FindAllCharacters() {
        for (int i = 0; i < 16; i++) {
            string name = "character" + (i + 1);
            GameObject go = character.transform.Find(name).gameObject;
            goes[i] = go;
            posOld[i] = goes[i].transform.localPosition;
        }
        return goes;
    }
}
