/*
 * Runs a seven-round listening game in which each round speaks one word and the player taps the
 * small water object that carries that word. Start shuffles the order in which words are asked
 * and, separately, which of the seven on-screen objects carries which word. A coroutine then plays
 * the intro and enables touch. Update raycasts taps, judges them against m_currentIndex and moves
 * a tapped object into the big water. DragonBones completion callbacks chain numbered animations
 * and call ResetGame, which advances the round, reshows wrongly tapped objects or ends the game.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using UnityEngine.SceneManagement;



public class WaterGame : ILMonoBehaviour
{
	void Start()
	{
		// The overlay is looked up before it is hidden, because GameObject.Find does not return
		// inactive objects.
		_gameOver = GameObject.Find ("GameOver_new_1");
		_gameOver.SetActive (false);
		m_BigWater = GameObject.Find ("BigWater").GetComponent<UnityArmatureComponent> ();
		m_BigWater.animation.Play ("1", -1);
        m_BigWater.AddEventListener(EventObject.COMPLETE, BigWaterEvent);
		InitAudioes();

		m_TouchFalseObjects = new List<FirstGameWater> ();

		// m_RandomIndex is the order in which words are asked, and m_touchTrueTimes is both the
		// count of right taps and the position in that order.
		m_RandomIndex = RandomList ();
		m_touchTrueTimes = 0;
		m_currentIndex = m_RandomIndex [m_touchTrueTimes];

		isTouchEnabled = false;
		isDoingAction = false;
		isStartNextGame = false;
		FindTouchGameObjects ();
		// Touch stays disabled until this coroutine has played the intro and the first word.
		StartCoroutine(InitStartGame ());
	}
	void Update()
	{
		

		// Clearing isTouchEnabled as soon as a tap hits an object means that exactly one tap is
		// judged per round. Only StartNextGame sets it back.
		if (isTouchEnabled && Input.GetMouseButtonDown (0)) {
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast (ray, out hit)) {
				for (int i = 0; i < m_TouchGameObjects.Count; i++) {
					if (hit.collider.gameObject == m_TouchGameObjects[i].CurrentGameObject) {
						m_touchingObject = m_TouchGameObjects [i];
						// m_touchIndex keeps the word of the last tapped object, so the animation
						// callbacks can find that object's block of animation names.
						m_touchIndex = m_TouchGameObjects [i].WordIndex;
						isTouchEnabled = false;
						if (m_TouchGameObjects [i].WordIndex == m_currentIndex) {
							PlayCustomAudio (m_SmallWaterAudioPlayer, smallWaterRight);
							isTouchTrue = true;
							PlayTouchAudio ();
							TouchTrue ();
						} else {
							PlayCustomAudio (m_SmallWaterAudioPlayer, smallWaterFault);
							// Wrong objects are collected here so that ResetGame can reshow them
							// after the next right tap.
							m_TouchFalseObjects.Add (m_TouchGameObjects [i]);
							isTouchTrue = false;
							PlayTouchAudio ();
							TouchFalse ();
						}

						break;
					}
				}
			}
		}

		// Movement starts only when SmallWaterEvent sets isDoingAction. Each frame closes
		// 4*deltaTime of the remaining gap, so at 60 fps about 6.7% of the distance is covered per
		// frame until it is under 0.1.
		if (isDoingAction) {
			m_touchingObject.CurrentGameObject.transform.position = Vector3.Lerp(m_touchingObject.CurrentGameObject.transform.position,m_BigWater.transform.position,Time.deltaTime * 4);
			if (Vector3.Distance (m_touchingObject.CurrentGameObject.transform.position, m_BigWater.transform.position) < 0.1f) {
				m_touchingObject.HideBackObject ();
				isDoingAction = false;
				// Big water animation names are numbers. After an arrival the next name is played,
				// which turns an odd name such as "1" into an even one such as "2". BigWaterEvent
				// reacts only to even names.
				int n = int.Parse (m_BigWater.animation.lastAnimationName);
				n++;
				m_BigWater.animation.Play (n.ToString (), -1);
                PlayCustomAudio(m_BigWaterAudioPlayer, bigWaterAudio);
                PlayCustomAudio(m_SmallWaterAudioPlayer, smallWaterHide);
			}
		}
	}

	IEnumerator InitStartGame()
	{
		yield return new WaitForSeconds (1f);
		PlayCustomAudio (m_SceneAudioPlayer, lanbetro_start);
		// The wait uses the clip's length, so the first word starts half a second after the intro
		// ends.
		yield return new WaitForSeconds (lanbetro_start.length + 0.5f);
		PlayCustomAudio (m_SceneAudioPlayer, m_WordsAudio [m_currentIndex]);
		yield return new WaitForSeconds (0.5f);
		isTouchEnabled = true;
	}
	/// <summary>
	/// Called after an even big water animation completes, and from WordEvent after a wrong tap.
	/// Its branch depends on isTouchTrue.
	/// </summary>
	void ResetGame()
	{
		if (isTouchTrue) {
			m_touchTrueTimes++;
			if (m_touchTrueTimes < 7) {
				m_currentIndex = m_RandomIndex [m_touchTrueTimes];

				// When nothing was tapped wrongly, the next round starts here. Otherwise the wrong
				// objects are reshown and no round is started here. The only other place that
				// starts StartNextGame is WordEvent's divisible-by-three branch.
				if (m_TouchFalseObjects.Count == 0) {
					StartCoroutine (StartNextGame ());
				} else {
					PlayCustomAudio (m_SceneAudioPlayer, firstGameWordShow);
					foreach (FirstGameWater water in m_TouchFalseObjects) {
						water.FirstGameReshow ();
					}
					m_TouchFalseObjects.Clear ();
				}
					
			} else {
				isGameOver = true;
				print ("GameOver");
				StartCoroutine (GameOver());
			}
		} else {
			// After a wrong tap the target stays the same, so the same word is spoken again.
			StartCoroutine (StartNextGame ());
		}
	}
	/// <summary>
	/// 开始下一轮
	/// </summary>
	/// <returns>The next game.</returns>
	IEnumerator StartNextGame()
	{
		yield return new WaitForSeconds (1f);
		PlayCustomAudio (m_SceneAudioPlayer, m_WordsAudio [m_currentIndex]);
		yield return new WaitForSeconds (0.5f);
		isTouchEnabled = true;
		// Clearing the flag lets WordEvent start a round again later.
		isStartNextGame = false;
	}

	IEnumerator GameOver()
	{
		PlayCustomAudio (m_SceneAudioPlayer, lanbetro_end);

		yield return new WaitForSeconds (lanbetro_end.length + 0.5f);
		_gameOver.SetActive (true);
		// The scene is loaded four seconds after the overlay appears, and curGameName is set
		// first.
		Messenger.Broadcast ("finishGames");
		yield return new WaitForSeconds (4f);
		CommonData.curGameName = "Main_Scene";
        SceneManager.LoadScene("Loading");
	}


	void TouchTrue()
	{
		m_touchingObject.FirstGameTouchTrue ();
	}
	void TouchFalse()
	{
		m_touchingObject.FirstGameTouchFalse ();
	}

	#region DragonBones
	void BigWaterEvent(string type, EventObject eventObject)
	{
		
		
		// Each right tap moves the animation name up by two: one at arrival in Update and one
		// here. After the seventh, the name reaches 14 and "100" is played instead. For example,
		// "2" completes, "3" plays and round two is set up.
		if (type == EventObject.COMPLETE) {
			int i = int.Parse (eventObject.animationState.name);
			if (i % 2 == 0) {
				if (i == 14) {
					eventObject.armature.animation.Play ("100", -1);
				} else {
					string name = (i + 1).ToString ();
					eventObject.armature.animation.Play (name, -1);
				}

				ResetGame ();
			}
			
		}
	}
	/// <summary>
	/// Each small water's animations are named in blocks of five from m_touchIndex*5. For example,
	/// with m_touchIndex 2, completing "12" replays "11", while completing "13" plays "14" and
	/// starts the move into the big water.
	/// </summary>
	void SmallWaterEvent(string type, EventObject eventObject)
	{
		if (type == EventObject.COMPLETE) {
			int i = int.Parse (eventObject.animationState.name);
			if (i - m_touchIndex * 5 == 2) {
				int n = i - 1;
				eventObject.armature.animation.Play (n.ToString (), -1);
			} else if (i - m_touchIndex * 5 == 3) {
				int n = i + 1;
				eventObject.armature.animation.Play (n.ToString (), -1);
				isDoingAction = true;

			}
		}
	}
	/// <summary>
	/// Word animations use blocks of three per word index. For example, with m_touchIndex 4,
	/// completing "14" disables that object's collider and, after a wrong tap, calls ResetGame. Any
	/// name divisible by three, such as "15", goes back two names, to "13".
	/// </summary>
	void WordEvent(string type, EventObject eventObject)
	{
		if (type == EventObject.COMPLETE) {
			int i = int.Parse (eventObject.animationState.name);
			if (i % 3 == 0) {
				int n = i - 2;
				eventObject.armature.animation.Play (n.ToString (), -1);
				// Several word animations can complete together, for example when several wrong
				// objects are reshown. This flag lets only the first of them start a round.
				if (!isStartNextGame) {
					isStartNextGame = true;
					StartCoroutine (StartNextGame ());
				}
				
			} else if (i - m_touchIndex * 3 == 2) {
				m_touchingObject.CurrentGameObject.GetComponent<BoxCollider> ().enabled = false;
				if (!isTouchTrue) {
					ResetGame ();
				}
			}
		}

	}
	#endregion



	#region Sounds
	void PlayTouchAudio()
	{
		AudioClip clip;
		if (isTouchTrue) {
			// Random.Range with integers excludes the maximum, so 0 to 4 covers all five right
			// clips and 0 to 5 covers all six fault clips.
			int i = Random.Range (0, 5);
			clip = m_TouchRightAudioes [i];
		} else {
			int i = Random.Range (0, 6);
			clip = m_TouchFaultAudioes [i];
		}

		PlayCustomAudio (m_SceneAudioPlayer, clip);

	}
	/// <summary>
	/// 播放自定义的声音文件
	/// </summary>
	/// <param name="player">Player.对应的播放器.</param>
	/// <param name="clip">Clip.音频文件.</param>
	/// <param name="isLoop">If set to <c>true</c> is loop.默认情况下是不循环播放.</param>
	void PlayCustomAudio(AudioSource player , AudioClip clip , bool isLoop = false)
	{
		// The clip is replaced, so a second call on the same player cuts off the sound that was
		// playing. This is why the scene, big water and small water sounds use separate players.
		player.clip = clip;
		player.loop = isLoop;
		player.Play ();
	}

	void InitAudioes()
	{
		// Each player is a child found by name under this object.
		m_SceneAudioPlayer = transform.Find ("Scene_AudioPlayer").GetComponent<AudioSource> ();
		m_BigWaterAudioPlayer = transform.Find ("BigWaterAudioPlayer").GetComponent<AudioSource> ();
		m_SmallWaterAudioPlayer = transform.Find ("SmallWaterAudioPlayer").GetComponent<AudioSource> ();

        word0 = GetObjectParam<AudioClip>("word0");
        word1 = GetObjectParam<AudioClip>("word1");
        word2 = GetObjectParam<AudioClip>("word2");
        word3 = GetObjectParam<AudioClip>("word3");
        word4 = GetObjectParam<AudioClip>("word4");
        word5 = GetObjectParam<AudioClip>("word5");
        word6 = GetObjectParam<AudioClip>("word6");
        // The array order makes m_WordsAudio[i] the clip for word index i, which matches the
        // WordIndex given to objects and the values in m_RandomIndex.
        m_WordsAudio = new AudioClip[]{ word0, word1, word2, word3, word4, word5, word6 };

        touch_right1 = GetObjectParam<AudioClip>("touch_right1");
        touch_right2 = GetObjectParam<AudioClip>("touch_right2");
        touch_right3 = GetObjectParam<AudioClip>("touch_right3");
        touch_right4 = GetObjectParam<AudioClip>("touch_right4");
        touch_right5 = GetObjectParam<AudioClip>("touch_right5");
        m_TouchRightAudioes = new AudioClip[]{ touch_right1, touch_right2, touch_right3, touch_right4, touch_right5 };

        touch_fault1 = GetObjectParam<AudioClip>("touch_fault1");
        touch_fault2 = GetObjectParam<AudioClip>("touch_fault2");
        touch_fault3 = GetObjectParam<AudioClip>("touch_fault3");
        touch_fault4 = GetObjectParam<AudioClip>("touch_fault4");
        touch_fault5 = GetObjectParam<AudioClip>("touch_fault5");
        touch_fault6 = GetObjectParam<AudioClip>("touch_fault6");
        m_TouchFaultAudioes = new AudioClip[]{ touch_fault1, touch_fault2, touch_fault3, touch_fault4, touch_fault5, touch_fault6 };

        lanbetro_start = GetObjectParam<AudioClip>("lanbetro_start");
        lanbetro_end = GetObjectParam<AudioClip>("lanbetro_end");
        bigWaterAudio = GetObjectParam<AudioClip>("bigWater");
        smallWaterFault = GetObjectParam<AudioClip>("smallWaterFault");
        smallWaterRight = GetObjectParam<AudioClip>("smallWaterRight");
        smallWaterHide = GetObjectParam<AudioClip>("smallWaterHide");
        firstGameWordShow = GetObjectParam<AudioClip>("firstGameWordShow");

    }
		
	#endregion

    #region init

    /// <summary>
    /// Each position is swapped with a random position anywhere in the array. Since the code only
    /// swaps, every call returns some ordering of 0 to 6 with no repeats or gaps.
    /// </summary>
    int[] RandomList()
	{
		int[] randomNumbers = new int[]{ 0, 1, 2, 3, 4, 5, 6 };
		for (int i = 0; i < randomNumbers.Length; i++) {
			int random = UnityEngine.Random.Range (0, 7);
			int a = randomNumbers [random];
			int b = randomNumbers [i];

			randomNumbers [i] = a;
			randomNumbers [random] = b;
		}

		return randomNumbers;
	}


	void FindTouchGameObjects()
	{
		m_TouchGameObjects = new List<FirstGameWater> ();
		// This shuffle is separate from m_RandomIndex, so which child carries which word is
		// independent of the order in which words are asked.
		int[] randomIndex = RandomList ();
		GameObject SmallWaters = GameObject.Find ("SmallWaters");
		// Children SmallWaterWithWord0 to SmallWaterWithWord6 must exist, each with SmallWater and
		// Word children, or Find returns null and the lookup fails.
		for (int i = 0; i < 7; i++) {
			string sign = "SmallWaterWithWord" + i;
			GameObject waterWithWord = SmallWaters.transform.Find (sign).gameObject ;
			UnityArmatureComponent uac = waterWithWord.transform.Find ("SmallWater").GetComponent<UnityArmatureComponent> ();
			// All seven armatures share the same handlers. The handlers use m_touchIndex and the
			// animation name to tell which object an event belongs to.
			uac.AddEventListener (EventObject.COMPLETE, SmallWaterEvent);

			UnityArmatureComponent uac_word = waterWithWord.transform.Find ("Word").GetComponent<UnityArmatureComponent> ();
			uac_word.AddEventListener (EventObject.COMPLETE, WordEvent);

			int index = randomIndex [i];
			FirstGameWater first_game_water = new FirstGameWater (waterWithWord, index, uac,uac_word);
			first_game_water.InitShow ();
			m_TouchGameObjects.Add (first_game_water);
		}
	}

    #endregion
    private List<FirstGameWater> m_TouchGameObjects;
	private List<FirstGameWater> m_TouchFalseObjects;
	private int[] m_RandomIndex;
	private UnityArmatureComponent m_BigWater;

	/// <summary>
	/// Set by the last tap that hit an object. The movement in Update and the word callback act on
	/// it.
	/// </summary>
	private FirstGameWater m_touchingObject;
	private int m_currentIndex;
	private int m_touchIndex;
	private int m_touchTrueTimes;
	private bool isTouchEnabled;
	private bool isDoingAction;
	private bool isTouchTrue;
	private bool isGameOver;
	/// <summary>
	/// Set while a StartNextGame started from WordEvent is pending, and cleared when that round
	/// enables touch.
	/// </summary>
	private bool isStartNextGame;


	//audios
	private AudioClip[] m_TouchRightAudioes;
	private AudioClip[] m_TouchFaultAudioes;
	private AudioClip[] m_WordsAudio;


    //players
    private AudioSource m_SceneAudioPlayer;
	private AudioSource m_BigWaterAudioPlayer;
	private AudioSource m_SmallWaterAudioPlayer;


    private AudioClip word0;
    private AudioClip word1;
    private AudioClip word2;
    private AudioClip word3;
    private AudioClip word4;
    private AudioClip word5;
    private AudioClip word6;

    public AudioClip touch_right1;
    public AudioClip touch_right2;
    public AudioClip touch_right3;
    public AudioClip touch_right4;
    public AudioClip touch_right5;

    public AudioClip touch_fault1;
    public AudioClip touch_fault2;
    public AudioClip touch_fault3;
    public AudioClip touch_fault4;
    public AudioClip touch_fault5;
    public AudioClip touch_fault6;

    public AudioClip lanbetro_start;
    public AudioClip lanbetro_end;
    public AudioClip bigWaterAudio;
    public AudioClip smallWaterFault;
    public AudioClip smallWaterRight;
    public AudioClip smallWaterHide;
    public AudioClip firstGameWordShow;

    /// <summary>
    /// Overlay shown by GameOver and hidden in Start.
    /// </summary>
    private GameObject _gameOver;
}
