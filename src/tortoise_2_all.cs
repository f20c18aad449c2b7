/*
 * Runs a seven-level listening game in which a tortoise walks in, one of three on-screen
 * characters' sounds is played, and the player taps the character that matches. Start sets up the
 * scene, and the coroutine chain Lanbetro_Move, startGuess and showAudio plays the first prompt. A
 * wrong tap plays a random scold clip, hides that character and replays the same sound through
 * chooseWrong and reShowAudio. A right tap sends the tortoise along one of three iTween paths, and
 * that path's oncomplete callback move_end runs changeRoad, which darkens the finished road, shows
 * the next one, gives the characters new types and walks the tortoise back in with
 * Re_Lanbetro_Move. The fields choosesCharacterId (the answer), touchEnable (whether Update reads
 * clicks) and game_level (roads finished) carry the state between these coroutines. After the
 * seventh right answer, scene_3 is loaded.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using LitJson;
using UnityEngine.SceneManagement;

public class tortoise_2_all : ILMonoBehaviour
{
        /// <summary>
        /// Seven road objects, one per level. changeRoad tints Road_N black when game_level reaches
        /// N and, for N below 7, hides it and fades in Road_N+1.
        /// </summary>
        private GameObject Road_1;
        private GameObject Road_2;
        private GameObject Road_3;
        private GameObject Road_4;
        private GameObject Road_5;
        private GameObject Road_6;
        private GameObject Road_7;
        /// <summary>
        /// Armature found under the same name as Lanbetro below. Every animation, tween and sorting
        /// change on the tortoise goes through this reference.
        /// </summary>
        private UnityArmatureComponent tortoise_2_lanbetro;
        private UnityArmatureComponent _character_1;
        private UnityArmatureComponent _character_2;
        private UnityArmatureComponent _character_3;
        private GameObject Lanbetro;
        /// <summary>
        /// initAudio reassigns these public audio fields from GetObjectParam, so anything they held
        /// before Start is replaced. audioPlayer carries prompts and feedback, the Bg source
        /// carries the looping music, and the Circle source carries the looping walk sound.
        /// </summary>
        public GameObject audioPlayer_Object;
        public AudioSource audioPlayer;
        public GameObject audioPlayer_Object_Bg;
        private AudioSource audioPlayerBg;
        public GameObject audioPlayer_Object_Circle;
        private AudioSource audioPlayerCircle;
        public AudioClip au_game_begin;
        /// <summary>
        /// Seven prompt clips, one for each AU_ constant that showAudio and reShowAudio switch on.
        /// </summary>
        public AudioClip au_si;
        public AudioClip au_shi;
        public AudioClip au_ri;
        public AudioClip au_zi;
        public AudioClip au_zhi;
        public AudioClip au_ci;
        public AudioClip au_chi;
        /// <summary>
        /// chooseWrong picks one of these six with Random.Range(1, 7), and chooseRight picks one of
        /// the five right clips with Random.Range(1, 6). In both calls the int upper bound is
        /// excluded.
        /// </summary>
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
        public AudioClip audio_bg;
        public AudioClip tortoise_2_click_right;
        public AudioClip tortoise_2_click_wrong;
        public AudioClip tortoise_2_walk;
        /// <summary>
        /// Three entries in screen order: index 0 is tortoise_2_character_1, and so on. Update
        /// compares the clicked entry's type with choosesCharacterId.
        /// </summary>
        private List<tortoise_CharacterMode2> _characterList;
        /// <summary>
        /// Has two uses in turn. Before the first prompt it is the random seed 1..6 that
        /// initCharacterList derives types from. From showAudio on, it is the type of the character
        /// whose sound was played, which is the answer a click is checked against.
        /// </summary>
        private int choosesCharacterId;
        /// <summary>
        /// Controls whether Update reads clicks. showAudio and reShowAudio set it true, and each
        /// judged click clears it. After a right answer it stays false through the whole maze walk
        /// and road change, until the next prompt.
        /// </summary>
        private bool touchEnable;
        /// <summary>
        /// Points for the maze walk. chooseRight fetches them and replaces the first point before
        /// Lanbetro_Move_To_Maze uses them.
        /// </summary>
        private Vector3[] _path;
        /// <summary>
        /// World point where the tortoise stands while a round is played. It is recomputed on each
        /// walk-in and becomes the start of the maze path.
        /// </summary>
        private Vector3 _org_move_pos;
        private Vector3 _org_figure_pos;
        /// <summary>
        /// Roads finished. changeRoad increments it before switching on it, so it takes the values
        /// 1..7, and 7 ends the game.
        /// </summary>
        private int game_level;

    // Use this for initialization
        void Start()
        {
                // Clicks are ignored until showAudio plays the first prompt.
                touchEnable = false;

                game_level = 0;
                _characterList = new List<tortoise_CharacterMode2>();
                // Int Random.Range excludes the upper bound, so the seed is 1..6.
                choosesCharacterId = Random.Range(1, 7);
                Road_1 = GameObject.Find("Road_1");
                Road_2 = GameObject.Find("Road_2");
                Road_3 = GameObject.Find("Road_3");
                Road_4 = GameObject.Find("Road_4");
                Road_5 = GameObject.Find("Road_5");
                Road_6 = GameObject.Find("Road_6");
                Road_7 = GameObject.Find("Road_7");
                Lanbetro = GameObject.Find("tortoise_2_lanbetro");
                // Taken before any tween moves the tortoise, so Re_Lanbetro_Move can return to the true
                // starting spot.
                _org_figure_pos = Lanbetro.transform.position;

                // Looked up by the same name as Lanbetro, so both fields point at the same scene
                // object.
                tortoise_2_lanbetro = GameObject.Find("tortoise_2_lanbetro").GetComponent<UnityArmatureComponent>();
                tortoise_2_lanbetro.AddEventListener(EventObject.COMPLETE, LanbetroAnimationEventHandler);

                // initCharacterList reads the seed set above. initAudio has to run before
                // PlayCustomBgAudio, because it fills audioPlayerBg.
                initCharacterList();
                initAudio();

                {
                        // The music loops on its own source for the whole scene. The walk-in
                        // coroutine leads into the first prompt.
                        PlayCustomBgAudio(audio_bg, true);
                        StartCoroutine(Lanbetro_Move());
                }
        }

        private void LanbetroAnimationEventHandler(string type, EventObject eventObject)
        {
                switch (type)
                {
                        case EventObject.COMPLETE:
                                if (eventObject.animationState.name == "10")
                                {
                                }
                                break;
                }
        }

        /// <summary>
        /// Builds three entries with consecutive types that wrap within 1..7, starting just after
        /// the seed. With seed 6: 6%7+1=7, 7%7+1=1, 8%7+1=2, giving 7, 1, 2. With seed 1 the types
        /// are 2, 3, 4. It appends to _characterList while the rest of the code reads only indices
        /// 0..2, so it is called once, from Start.
        /// </summary>
        private void initCharacterList()
        {
                _character_1 = GameObject.Find("tortoise_2_character_1").GetComponent<UnityArmatureComponent>();
                _character_2 = GameObject.Find("tortoise_2_character_2").GetComponent<UnityArmatureComponent>();
                _character_3 = GameObject.Find("tortoise_2_character_3").GetComponent<UnityArmatureComponent>();

                int characterType = choosesCharacterId;
                for (int i = 0; i < 3; i++)
                {
                        string name = "tortoise_2_character_" + (i + 1);
                        tortoise_CharacterMode2 _character = new tortoise_CharacterMode2();
                        _character.setCharaceterNode(GameObject.Find(name).GetComponent<UnityArmatureComponent>());
                        _character.setType(characterType++ % 7 + 1);
                        _characterList.Add(_character);
                }
        }

        /// <summary>
        /// Retypes the three existing entries, starting from the previous answer c. The new types
        /// are c+3, c+4, c+5 wrapped into 1..7, which can never include c. With c=5: 7%7+1=1,
        /// 8%7+1=2, 9%7+1=3, giving 1, 2, 3.
        /// </summary>
        private void resetCharacterList()
        {
                int characterType = choosesCharacterId + 2;
                for (int i = 0; i < 3; i++)
                {
                        _characterList[i].setType(characterType++ % 7 + 1);
                }
        }

        /// <summary>
        /// Hides by setting the scale to zero, not by deactivating, so the entries keep their
        /// objects. showCharacters sets the scale back to 1.
        /// </summary>
        private void hideCharacters()
        {
                for (int i = 0; i < 3; i++)
                {
                        _characterList[i].getCharaceterNode().gameObject.transform.localScale = Vector3.zero;
                }
        }

        private void showCharacters()
        {
                for (int i = 0; i < 3; i++)
                {
                        _characterList[i].getCharaceterNode().gameObject.transform.localScale = new Vector3(1, 1, 1);
                }
        }

        /// <summary>
        /// Chooses the answer for a new round. A random index 0..2 selects a character, and that
        /// character's type becomes choosesCharacterId. The matching clip then plays with animation
        /// "10", and the coroutine waits for the clip's length.
        /// </summary>
        private IEnumerator showAudio()
        {
                // Touch is enabled before the clip starts, so a tap can come while the prompt is
                // still playing. A feedback clip would then replace the prompt on the shared
                // audioPlayer.
                touchEnable = true;
                int index = Random.Range(0, 3);
                choosesCharacterId = _characterList[index].getType();

                // If the type matches none of these cases, no sound plays, but clicks are still
                // accepted.
                switch (choosesCharacterId)
                {
                        case tortoise_CharacterMode2.AU_SHI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_SHI;
                                        PlayCustomAudio(au_shi, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_shi.length);
                                        break;
                                }
                        case tortoise_CharacterMode2.AU_SI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_SI;
                                        PlayCustomAudio(au_si, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_si.length);
                                        break;
                                }
                        case tortoise_CharacterMode2.AU_ZI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_ZI;
                                        PlayCustomAudio(au_zi, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_zi.length);
                                        break;
                                }
                        case tortoise_CharacterMode2.AU_ZHI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_ZHI;
                                        PlayCustomAudio(au_zhi, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_zhi.length);
                                        break;
                                }
                        case tortoise_CharacterMode2.AU_CI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_CI;
                                        PlayCustomAudio(au_ci, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_ci.length);
                                        break;
                                }
                        case tortoise_CharacterMode2.AU_CHI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_CHI;
                                        PlayCustomAudio(au_chi, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_chi.length);
                                        break;
                                }
                        case tortoise_CharacterMode2.AU_RI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_RI;
                                        PlayCustomAudio(au_ri, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_ri.length);
                                        break;
                                }
                }
        }

        /// <summary>
        /// Replays the clip for the current choosesCharacterId without choosing a new answer.
        /// chooseWrong calls it after its scold clip, so the player hears the same sound again and
        /// can tap again.
        /// </summary>
        private IEnumerator reShowAudio()
        {
                touchEnable = true;

                switch (choosesCharacterId)
                {
                        case tortoise_CharacterMode2.AU_SHI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_SHI;
                                        PlayCustomAudio(au_shi, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_shi.length);
                                        break;
                                }
                        case tortoise_CharacterMode2.AU_SI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_SI;
                                        PlayCustomAudio(au_si, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_si.length);
                                        break;
                                }
                        case tortoise_CharacterMode2.AU_ZI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_ZI;
                                        PlayCustomAudio(au_zi, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_zi.length);
                                        break;
                                }
                        case tortoise_CharacterMode2.AU_ZHI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_ZHI;
                                        PlayCustomAudio(au_zhi, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_zhi.length);
                                        break;
                                }
                        case tortoise_CharacterMode2.AU_CI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_CI;
                                        PlayCustomAudio(au_ci, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_ci.length);
                                        break;
                                }
                        case tortoise_CharacterMode2.AU_CHI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_CHI;
                                        PlayCustomAudio(au_chi, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_chi.length);
                                        break;
                                }
                        case tortoise_CharacterMode2.AU_RI:
                                {
                                        choosesCharacterId = tortoise_CharacterMode2.AU_RI;
                                        PlayCustomAudio(au_ri, false);
                                        tortoise_2_lanbetro.animation.Play("10", -1);
                                        yield return new WaitForSeconds(au_ri.length);
                                        break;
                                }
                }
        }

        /// <summary>
        /// Fetches the three audio sources and every clip by key from GetObjectParam. The
        /// background clip comes from the key tortoise_2_bg.
        /// </summary>
        private void initAudio()
        {
                audioPlayer_Object = this.GetObjectParam<GameObject>("audioPlayer");
                audioPlayer = audioPlayer_Object.GetComponent<AudioSource>();

                audioPlayer_Object_Bg = this.GetObjectParam<GameObject>("audioPlayerBg");
                audioPlayerBg = audioPlayer_Object_Bg.GetComponent<AudioSource>();

                audioPlayer_Object_Circle = this.GetObjectParam<GameObject>("audioPlayerCircle");
                audioPlayerCircle = audioPlayer_Object_Circle.GetComponent<AudioSource>();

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
                audio_bg = this.GetObjectParam<AudioClip>("tortoise_2_bg");

                tortoise_2_click_right = this.GetObjectParam<AudioClip>("tortoise_2_click_right");
                tortoise_2_click_wrong = this.GetObjectParam<AudioClip>("tortoise_2_click_wrong");
                tortoise_2_walk = this.GetObjectParam<AudioClip>("tortoise_2_walk");
        }

        /// <summary>
        /// One-second pause between the walk-in ending and the prompt, in both the first and the
        /// later rounds.
        /// </summary>
        private IEnumerator startGuess()
        {
                yield return new WaitForSeconds(1f);
                StartCoroutine(showAudio());
        }

        /// <summary>
        /// First walk-in. It starts the looping walk sound and animation "9", then tweens the
        /// tortoise linearly over 1.5 s to _org_move_pos and waits the same 1.5 s. The tween's
        /// oncomplete calls move_end1, which stops the walk loop. Next the intro clip plays under
        /// animation "6". When the clip ends, animation "8" is set and startGuess begins the first
        /// round.
        /// </summary>
        private IEnumerator Lanbetro_Move()
        {
                PlayCustomCircleAudio(tortoise_2_walk, true);
                tortoise_2_lanbetro.animation.Play("9", -1);
                // Screen coordinates start at the bottom left, and z is the distance from the
                // camera. On a 1080x1920 screen this maps pixel (540, 480) at depth 10, which is
                // the horizontal middle a quarter of the way up. Integer division drops the half
                // pixel on odd sizes.
                _org_move_pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 4, 10));
                Hashtable args = new Hashtable();
                args.Add("easeType", iTween.EaseType.linear);
                args.Add("time", 1.5f);
                args.Add("loopType", "none");
                args.Add("oncomplete", "move_end1");
                args.Add("oncompletetarget", tortoise_2_lanbetro.gameObject);
                // Only x and y are passed, so the tween leaves the tortoise's z unchanged.
                args.Add("x", _org_move_pos.x);
                args.Add("y", _org_move_pos.y);
                iTween.MoveTo(tortoise_2_lanbetro.gameObject, args);
                yield return new WaitForSeconds(1.5f);
                tortoise_2_lanbetro.animation.Play("6", -1);

                PlayCustomAudio(au_game_begin, false);
                yield return new WaitForSeconds(au_game_begin.length);

                tortoise_2_lanbetro.animation.Play("8", -1);
                StartCoroutine(startGuess());
        }

        /// <summary>
        /// Walk-in for rounds after the first, started by changeRoad. It first undoes the earlier
        /// changes: alpha goes back to 1 at once (time 0), the position goes back to the captured
        /// start, and the scale goes back to 1 from the zero set in changeRoad. Unlike
        /// Lanbetro_Move, it plays no intro clip and no animation "6".
        /// </summary>
        private IEnumerator Re_Lanbetro_Move()
        {
                PlayCustomCircleAudio(tortoise_2_walk, true);
                iTween.FadeTo(tortoise_2_lanbetro.gameObject, 1f, 0f);
                tortoise_2_lanbetro.gameObject.transform.position = _org_figure_pos;
                tortoise_2_lanbetro.gameObject.transform.localScale = new Vector3(1, 1, 1);
                tortoise_2_lanbetro.animation.Play("9", -1);
                _org_move_pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width / 2, Screen.height / 4, 10));
                Hashtable args = new Hashtable();
                args.Add("easeType", iTween.EaseType.linear);
                // This tween uses speed, not time, so it lasts distance/3 seconds. For example,
                // 4.5 units take 1.5 s. The wait below is a fixed 1.5 s either way.
                args.Add("speed", 3f);
                args.Add("loopType", "none");
                args.Add("oncomplete", "move_end1");
                args.Add("oncompletetarget", tortoise_2_lanbetro.gameObject);
                args.Add("x", _org_move_pos.x);
                args.Add("y", _org_move_pos.y);
                iTween.MoveTo(tortoise_2_lanbetro.gameObject, args);
                yield return new WaitForSeconds(1.5f);
                tortoise_2_lanbetro.animation.Play("8", -1);
                StartCoroutine(startGuess());
        }

        /// <summary>
        /// iTween oncomplete target for both walk-in tweens. It only ends the looping walk sound.
        /// </summary>
        private void move_end1()
        {
                Debug.Log("end1");
                stopPlayCircle();
        }

        /// <summary>
        /// Handles a right answer. It plays a click, picks the maze path and animation from
        /// direction, starts the walk, then plays a random praise clip (1..5) and waits for its
        /// length. Update passes 2 for character_1, 1 for character_2 and 3 for character_3, so
        /// character N walks maze_path_N.
        /// </summary>
        private IEnumerator chooseRight(int direction, tortoise_CharacterMode2 _character)
        {
                // PlayClipAtPoint plays through a temporary source, so this click does not
                // interrupt audioPlayer.
                AudioSource.PlayClipAtPoint(tortoise_2_click_right, new Vector3(0, 0, -10), 1f);
                switch (direction)
                {
                        case 1:
                                {
                                        tortoise_2_lanbetro.animation.Play("2", -1);
                                        _path = iTweenPath.GetPath("maze_path_2");
                                        // The first path point becomes the tortoise's current
                                        // spot, so the walk starts where it stands instead of
                                        // jumping to the stored start.
                                        _path[0] = _org_move_pos;
                                        break;
                                }
                        case 2:
                                {
                                        _path = iTweenPath.GetPath("maze_path_1");
                                        tortoise_2_lanbetro.animation.Play("9", -1);
                                        _path[0] = _org_move_pos;
                                        break;
                                }
                        case 3:
                                {
                                        _path = iTweenPath.GetPath("maze_path_3");
                                        tortoise_2_lanbetro.animation.Play("1", -1);
                                        _path[0] = _org_move_pos;
                                        break;
                                }

                }
                // Not yielded, so the maze walk and the praise clip below run at the same time.
                StartCoroutine(Lanbetro_Move_To_Maze());


                int rightAudio = Random.Range(1, 6);
                switch (rightAudio)
                {
                        case 1:
                                {
                                        PlayCustomAudio(audioCommon_right1, false);
                                        yield return new WaitForSeconds(audioCommon_right1.length);
                                        break;
                                }
                        case 2:
                                {
                                        PlayCustomAudio(audioCommon_right2, false);
                                        yield return new WaitForSeconds(audioCommon_right2.length);
                                        break;
                                }
                        case 3:
                                {
                                        PlayCustomAudio(audioCommon_right3, false);
                                        yield return new WaitForSeconds(audioCommon_right3.length);
                                        break;
                                }
                        case 4:
                                {
                                        PlayCustomAudio(audioCommon_right4, false);
                                        yield return new WaitForSeconds(audioCommon_right4.length);
                                        break;
                                }
                        case 5:
                                {
                                        PlayCustomAudio(audioCommon_right5, false);
                                        yield return new WaitForSeconds(audioCommon_right5.length);
                                        break;
                                }
                }
        }

        /// <summary>
        /// Moves the tortoise along _path at 3 units per second with the walk sound looping. After
        /// 2 s it also starts a 6 s shrink to half size. The path's oncomplete calls move_end, and
        /// changeRoad stops the shrink there. The final 4 s wait gates nothing that follows.
        /// </summary>
        private IEnumerator Lanbetro_Move_To_Maze()
        {
                // A lower sorting order draws the tortoise behind renderers with a higher order
                // while it walks the maze.
                tortoise_2_lanbetro.sortingOrder = -3;
                Hashtable args = new Hashtable();
                args.Add("easeType", iTween.EaseType.linear);
                args.Add("speed", 3f);
                args.Add("loopType", "none");
                args.Add("path", _path);
                args.Add("oncomplete", "move_end");
                args.Add("oncompletetarget", tortoise_2_lanbetro.gameObject);
                PlayCustomCircleAudio(tortoise_2_walk, true);
                iTween.MoveTo(tortoise_2_lanbetro.gameObject, args);
                yield return new WaitForSeconds(2);
                Hashtable args1 = new Hashtable();
                args1.Add("x", 0.5f);
                args1.Add("y", 0.5f);
                // z stays at 1, so only the width and height shrink.
                args1.Add("z", 1f);
                args1.Add("time", 6f);
                iTween.ScaleTo(tortoise_2_lanbetro.gameObject, args1);
                yield return new WaitForSeconds(4f);
        }

        /// <summary>
        /// iTween oncomplete target for the maze path. It stops the walk loop and moves on to the
        /// road change.
        /// </summary>
        private void move_end()
        {
                Debug.Log("end");
                stopPlayCircle();
                StartCoroutine(changeRoad());
        }

        /// <summary>
        /// Starts loading scene_3 asynchronously. The load operation is not waited on, and the
        /// coroutine only yields one frame.
        /// </summary>
        private IEnumerator GameEnd()
        {
                SceneManager.LoadSceneAsync("scene_3");
                yield return null;
        }

        /// <summary>
        /// Level change after a right answer. The tortoise fades out over 0.3 s and the finished
        /// road tints black over 0.5 s. After 0.2 s the tortoise and characters are hidden by scale
        /// and retyped, and the next road fades in. For example, after the first right answer
        /// game_level is 1: Road_1 tints and hides and Road_2 appears. The seventh right answer
        /// reaches case 7 and loads scene_3 instead.
        /// </summary>
        private IEnumerator changeRoad()
        {
                game_level++;
                // Set only in case 7, so the final level skips showing the characters and walking
                // back in.
                bool isEnd = false;
                // Stops the unfinished ScaleTo from Lanbetro_Move_To_Maze. Otherwise it would keep
                // changing the scale after the tortoise is reset.
                iTween.Stop(tortoise_2_lanbetro.gameObject);
                iTween.FadeTo(tortoise_2_lanbetro.gameObject, 0f, 0.3f);
                switch (game_level)
                {
                        case 1:
                                {
                                        iTween.ColorTo(Road_1, Color.black, 0.5f);
                                        break;
                                }
                        case 2:
                                {
                                        iTween.ColorTo(Road_2, Color.black, 0.5f);
                                        break;
                                }
                        case 3:
                                {
                                        iTween.ColorTo(Road_3, Color.black, 0.5f);
                                        break;
                                }
                        case 4:
                                {
                                        iTween.ColorTo(Road_4, Color.black, 0.5f);
                                        break;
                                }
                        case 5:
                                {
                                        iTween.ColorTo(Road_5, Color.black, 0.5f);
                                        break;
                                }
                        case 6:
                                {
                                        iTween.ColorTo(Road_6, Color.black, 0.5f);
                                        break;
                                }
                        case 7:
                                {
                                        iTween.ColorTo(Road_7, Color.black, 0.5f);
                                        break;
                                }
                }

                yield return new WaitForSeconds(0.2f);
                // Hidden by scale. Re_Lanbetro_Move restores the scale to 1.
                tortoise_2_lanbetro.transform.localScale = Vector3.zero;
                hideCharacters();
                // Types are derived from choosesCharacterId, which still holds the answer just
                // given, so the new set leaves that sound out.
                resetCharacterList();
                switch (game_level)
                {
                        case 1:
                                {
                                        Road_1.transform.localScale = Vector3.zero;
                                        // FadeFrom animates the road's alpha from 0 up to its
                                        // current value. Setting the scale to 1 on the next line
                                        // makes it visible while it fades in.
                                        iTween.FadeFrom(Road_2, 0f, 0.5f);
                                        Road_2.transform.localScale = new Vector3(1, 1, 1);
                                        break;
                                }
                        case 2:
                                {
                                        Road_2.transform.localScale = Vector3.zero;
                                        iTween.FadeFrom(Road_3, 0f, 0.5f);
                                        Road_3.transform.localScale = new Vector3(1, 1, 1);
                                        break;
                                }
                        case 3:
                                {
                                        Road_3.transform.localScale = Vector3.zero;
                                        iTween.FadeFrom(Road_4, 0f, 0.5f);
                                        Road_4.transform.localScale = new Vector3(1, 1, 1);
                                        break;
                                }
                        case 4:
                                {
                                        Road_4.transform.localScale = Vector3.zero;
                                        iTween.FadeFrom(Road_5, 0f, 0.5f);
                                        Road_5.transform.localScale = new Vector3(1, 1, 1);
                                        break;
                                }
                        case 5:
                                {
                                        Road_5.transform.localScale = Vector3.zero;
                                        iTween.FadeFrom(Road_6, 0f, 0.5f);
                                        Road_6.transform.localScale = new Vector3(1, 1, 1);
                                        break;
                                }
                        case 6:
                                {
                                        Road_6.transform.localScale = Vector3.zero;
                                        iTween.FadeFrom(Road_7, 0f, 0.5f);
                                        Road_7.transform.localScale = new Vector3(1, 1, 1);
                                        break;
                                }
                        case 7:
                                {
                                        isEnd = true;
                                        StartCoroutine(GameEnd());
                                        break;
                                }
                }
                if (!isEnd)
                {
                        // The characters reappear 0.2 s after the road switch, and the tortoise
                        // starts walking back 1 s after that.
                        yield return new WaitForSeconds(0.2f);
                        showCharacters();
                        yield return new WaitForSeconds(1f);
                        StartCoroutine(Re_Lanbetro_Move());
                }
        }

        /// <summary>
        /// Handles a wrong answer. It plays a click and a random scold clip (1..6) and waits for
        /// the clip's length, keeping touch off meanwhile. reShowAudio then turns touch on again
        /// and replays the same prompt.
        /// </summary>
        private IEnumerator chooseWrong()
        {
                AudioSource.PlayClipAtPoint(tortoise_2_click_wrong, new Vector3(0, 0, -10), 1f);
                int wrongAudio = Random.Range(1, 7);
                switch (wrongAudio)
                {
                        case 1:
                                {
                                        PlayCustomAudio(audioCommon_wrong1, false);
                                        yield return new WaitForSeconds(audioCommon_wrong1.length);
                                        break;
                                }
                        case 2:
                                {
                                        PlayCustomAudio(audioCommon_wrong2, false);
                                        yield return new WaitForSeconds(audioCommon_wrong2.length);
                                        break;
                                }
                        case 3:
                                {
                                        PlayCustomAudio(audioCommon_wrong3, false);
                                        yield return new WaitForSeconds(audioCommon_wrong3.length);
                                        break;
                                }
                        case 4:
                                {
                                        PlayCustomAudio(audioCommon_wrong4, false);
                                        yield return new WaitForSeconds(audioCommon_wrong4.length);
                                        break;
                                }
                        case 5:
                                {
                                        PlayCustomAudio(audioCommon_wrong5, false);
                                        yield return new WaitForSeconds(audioCommon_wrong5.length);
                                        break;
                                }
                        case 6:
                                {
                                        PlayCustomAudio(audioCommon_wrong6, false);
                                        yield return new WaitForSeconds(audioCommon_wrong6.length);
                                        break;
                                }
                }
                StartCoroutine(reShowAudio());
        }

        // Update is called once per frame
        void Update()
        {
                // Reacts only to a press while touch is enabled. The hit uses a 3D physics
                // raycast, so only 3D colliders are found, and the object is identified by name.
                // Each branch clears touchEnable before judging, so a second click cannot start a
                // second reaction while the first one runs.
                if (touchEnable && Input.GetMouseButtonDown(0))
                {
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        RaycastHit hit;
                        if (Physics.Raycast(ray, out hit))
                        {
                                if (hit.collider.gameObject.name == "tortoise_2_character_1")
                                {
                                        touchEnable = false;
                                        // Right answer. Nothing is hidden, and touch stays off
                                        // until the next round's showAudio.
                                        if (_characterList[0].getType() == choosesCharacterId)
                                        {
                                                _characterList[0].right();
                                                StartCoroutine(chooseRight(2, _characterList[0]));
                                        }
                                        else if (!_characterList[0].isHide())
                                        {
                                                // A wrong character is judged once. hide() marks it,
                                                // and a later click on it falls through to the else
                                                // branch.
                                                StartCoroutine(chooseWrong());
                                                _characterList[0].hide();
                                        }
                                        else
                                        {
                                                // Click on an already hidden character. Nothing
                                                // plays, and clicks are accepted again at once.
                                                touchEnable = true;
                                        }
                                }
                                else if (hit.collider.gameObject.name == "tortoise_2_character_2")
                                {
                                        touchEnable = false;
                                        if (_characterList[1].getType() == choosesCharacterId)
                                        {
                                                _characterList[1].right();
                                                StartCoroutine(chooseRight(1, _characterList[1]));
                                        }
                                        else if (!_characterList[1].isHide())
                                        {
                                                _characterList[1].hide();
                                                StartCoroutine(chooseWrong());
                                        }
                                        else
                                        {
                                                touchEnable = true;
                                        }
                                }
                                else if (hit.collider.gameObject.name == "tortoise_2_character_3")
                                {
                                        touchEnable = false;
                                        if (_characterList[2].getType() == choosesCharacterId)
                                        {
                                                _characterList[2].right();
                                                StartCoroutine(chooseRight(3, _characterList[2]));
                                        }
                                        else if (!_characterList[2].isHide())
                                        {
                                                _characterList[2].hide();
                                                StartCoroutine(chooseWrong());
                                        }
                                        else
                                        {
                                                touchEnable = true;
                                        }
                                }
                        }
                }
        }

        /// <summary>
        /// Prompts and feedback share this source. Assigning a clip and calling Play stops whatever
        /// was playing, so the latest call wins.
        /// </summary>
        void PlayCustomAudio(AudioClip clip, bool isLoop)
        {
                audioPlayer.clip = clip;
                audioPlayer.Play();
                audioPlayer.loop = isLoop;
        }

        /// <summary>
        /// Background music source, started once from Start with looping on.
        /// </summary>
        void PlayCustomBgAudio(AudioClip clip, bool isLoop)
        {
                audioPlayerBg.clip = clip;
                audioPlayerBg.Play();
                audioPlayerBg.loop = isLoop;
        }

        /// <summary>
        /// Source for the looping walk sound. move_end1 and move_end end it through stopPlayCircle
        /// when their tweens finish.
        /// </summary>
        void PlayCustomCircleAudio(AudioClip clip, bool isLoop)
        {
                audioPlayerCircle.clip = clip;
                audioPlayerCircle.Play();
                audioPlayerCircle.loop = isLoop;
        }

        /// <summary>
        /// Stops only the walk loop. The prompt and music sources keep playing.
        /// </summary>
        void stopPlayCircle()
        {
                audioPlayerCircle.Stop();
        }
}
