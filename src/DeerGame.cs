/*
 * Runs a listen-and-tap pinyin round. Eight bubbles each get a value from one shuffled 1-to-8
 * array, and a second shuffled array fixes the order in which word clips are played. A tap counts
 * as correct when the tapped bubble's Index equals the prompted value. Update raycasts clicks only
 * while isTouchEnabled is set, and the TouchTrue or TouchFalse coroutine it starts is what sets
 * the flag again. Each correct tap steps the health bar and the jingling armature forward, and the
 * eighth one starts the light ball; DragonBones completion handlers then chain the ball's two
 * moves, the healing of xiaolu and the game-over panel before the scene changes to Loading.
 */
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.SceneManagement;
using Random = UnityEngine.Random;

public class DeerGame : ILMonoBehaviour {
	
	/// <summary>
	/// Armatures looked up in Start; their COMPLETE events drive the animation chains handled by
	/// the event handlers below.
	/// </summary>
	private UnityArmatureComponent jingling;
	private UnityArmatureComponent xiaolu;
	public UnityArmatureComponent guangqiu;
	public UnityArmatureComponent hpSlider;
	
	/// <summary>
	/// One wrapper per bubble qp1 to qp8, built by FindAllQP; Update matches raycast hits against
	/// each PYTarget.
	/// </summary>
	private List<PinYinManager> qps;
	private AudioSource audioPlayer;

	/// <summary>
	/// Both hold a permutation of 1 to 8 from RandomList; the values are 1-based, so word_audioes
	/// is read at value minus one.
	/// </summary>
	private int[] qpIndexRandom_list;
	private int[] audioIndexRandom_list;

	/// <summary>
	/// Last bubble tapped; QPEventHandler scales this one to zero rather than the armature that
	/// raised the event.
	/// </summary>
	private PinYinManager currentTouchQP;

	/// <summary>
	/// Bubbles tapped wrongly since the last correct tap; TouchTrue reshows them and then clears
	/// the list.
	/// </summary>
	private List<PinYinManager> faultQPs;

	/// <summary>
	/// Light ball waypoints in the order normal, first, second, as filled by FindAllPos; AddHP and
	/// MoveGQ index them by that order.
	/// </summary>
	private List<Vector3> pos_GQ;

	/// <summary>
	/// Length of each light ball leg in seconds; lerpT is the time already spent on the current
	/// leg.
	/// </summary>
	private float actionTime;
	private float lerpT;
	/// <summary>
	/// Count of correct taps and also the position of the prompted word in audioIndexRandom_list;
	/// at 8 no further word is prompted.
	/// </summary>
	private int touchTrueTimes;

	/// <summary>
	/// Stage that jingling returns to after one of the backward animations ends in
	/// JingLingEventHandler.
	/// </summary>
	private string currentAniNameJL;
	/// <summary>
	/// isTouchEnabled gates click handling in Update, isStartAction lets Update call MoveGQ each
	/// frame, and isFirstTimeMove picks which leg MoveGQ plays.
	/// </summary>
	private bool isTouchEnabled;
	private bool isStartAction;
	private bool isFirstTimeMove;


	/// <summary>
	/// 游戏结束面板
	/// </summary>
	public GameObject _gameOver;
	

	public AudioClip audio_lv;
	public AudioClip audio_lu;
	public AudioClip audio_nv;
	public AudioClip audio_ni;
	public AudioClip audio_tu;
	public AudioClip audio_ti;
	public AudioClip audio_di;
	public AudioClip audio_da;

	/// <summary>
	/// Indexed by prompt value minus one, so value 1 plays audio_da and value 8 plays audio_ti.
	/// </summary>
	private AudioClip[] word_audioes;
	
	public AudioClip lanbetro_start;
	public AudioClip lanbetro_end;
	
	public AudioClip touch_right1;
	public AudioClip touch_right2;
	public AudioClip touch_right3;
	public AudioClip touch_right4;
	public AudioClip touch_right5;
	
	private AudioClip[] touch_right_audioes;
	
	public AudioClip touchFault1;
	public AudioClip touchFault2;
	public AudioClip touchFault3;
	public AudioClip touchFault4;
	public AudioClip touchFault5;
	public AudioClip touchFault6;

	private AudioClip[] touch_fault_audioes;

	/// <summary>
	/// Each effect group has its own AudioSource so it can sound over audioPlayer, because
	/// PlayCustomAudio replaces the clip on whichever source it is given.
	/// </summary>
	private AudioSource miqiuAudio;
	public AudioClip miqiu10;
	public AudioClip miqiu11;
	public AudioClip miqiu12;
	public AudioClip miqiu13;

	private AudioSource hpAudio;
	public AudioClip hp1;
	public AudioClip hp11;

	private AudioSource xiaoluAudio;
	public AudioClip xiaolu3;
	
	private AudioSource qipaoAudio;
	public AudioClip qipao2;
	public AudioClip qipao3;
	public AudioClip qipao4;
	public AudioClip qipaoshow;
	
	private AudioSource guangqiuAudio;
	public AudioClip addHp;
	private void Awake()
	{
		// Hidden in Awake, before Start and the intro run; StartCure shows it at the end of the
		// game.
		_gameOver = GameObject.Find("GameOver_new_1");
		_gameOver.SetActive(false);
	}

	void Start () {
		jingling = GameObject.Find("jingling").GetComponent<UnityArmatureComponent>();
		jingling.AddEventListener(EventObject.COMPLETE,JingLingEventHandler);
		xiaolu = GameObject.Find("xiaolu").GetComponent<UnityArmatureComponent>();
		xiaolu.AddEventListener(EventObject.COMPLETE,XiaoLuEventHandler);
		// guangqiu and hpSlider come from GetObjectParam rather than a scene lookup, and each must
		// be a GameObject carrying a UnityArmatureComponent.
		guangqiu = GetObjectParam<GameObject>("guangqiu").GetComponent<UnityArmatureComponent>();
		guangqiu.AddEventListener(EventObject.COMPLETE,GuangQiuEventHandler);
		hpSlider = GetObjectParam<GameObject>("hpSlider").GetComponent<UnityArmatureComponent>();
		
		audioPlayer = transform.Find("audioPlayer").GetComponent<AudioSource>();
		InitAudio();

		// RandomList must run before FindAllQP, which reads qpIndexRandom_list while building each
		// bubble.
		qpIndexRandom_list = RandomList();
		audioIndexRandom_list = RandomList();
		
		faultQPs = new List<PinYinManager>();
		qps = new List<PinYinManager>();
		
		pos_GQ = new List<Vector3>();

		touchTrueTimes = 0;
		lerpT = 0.0f;
		actionTime = 2f;
		// Touch stays off until InitGame finishes its intro.
		isTouchEnabled = false;
		isStartAction = false;
		isFirstTimeMove = true;
		
		FindAllQP();
		FindAllPos();
		StartCoroutine(InitGame());
	}
	
	// Update is called once per frame
	void Update () {
		// Clicks are ignored while the intro or a touch coroutine is running, and only the first
		// bubble whose PYTarget matches the hit collider is handled.
		if (Input.GetMouseButtonDown(0)&&isTouchEnabled)
		{
			RaycastHit hit;
			if(Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition),out hit))
			{
				for (int i = 0; i < qps.Count; i++)
				{
					if (hit.collider.gameObject==qps[i].PYTarget)
					{
						// Cleared before the coroutine starts, so a second click cannot be judged
						// during its waits.
						isTouchEnabled = false;
						currentTouchQP = qps[i];
						// Example: if audioIndexRandom_list starts with 5 and touchTrueTimes is 0,
						// only the bubble with Index 5 counts as correct.
						if (audioIndexRandom_list[touchTrueTimes]==qps[i].Index)
						{
							StartCoroutine(TouchTrue(qps[i]));
						}
						else
						{
							faultQPs.Add(qps[i]);
							StartCoroutine(TouchFalse(qps[i]));
						}

						break;
					}
				}
			}
		}

		// Runs every frame while isStartAction is set; GuangQiuEventHandler and lanbetroSay set
		// the flag, and MoveGQ clears it at the end of a leg.
		if (isStartAction)
		{
			MoveGQ(actionTime,isFirstTimeMove);
		}
	}
	
	
	/// <summary>
	/// 游戏开始时的表现
	/// </summary>
	/// <returns></returns>
	private IEnumerator InitGame()
	{
		// Intro order: idle animations, a one-second pause, the full start narration, the health
		// bar, the bubbles shown 0.1 s apart, and then the first word prompt.
		jingling.animation.Play("1",-1);
		currentAniNameJL = "1";
		xiaolu.animation.Play("1",-1);
		yield return new WaitForSeconds(1f);
		
		PlayCustomAudio(audioPlayer,lanbetro_start);
		yield return new WaitForSeconds(lanbetro_start.length);
		
		hpSlider.gameObject.SetActive(true);
		hpSlider.animation.Play("1",-1);
		PlayCustomAudio(hpAudio,hp1);
		PlayCustomAudio(qipaoAudio,qipaoshow);
		foreach (var pinYinManager in qps)
		{
			
			pinYinManager.InitThirdShow();
			yield return new WaitForSeconds(0.1f);
		}
		//audioIndexRandom_list[0]代表游戏开始第一个点击的 
		PlayCustomAudio(audioPlayer,word_audioes[audioIndexRandom_list[touchTrueTimes]-1]);
		// The bar moves to stage 2 here; AddHP adds one per correct tap, so eight correct taps
		// reach stage 10.
		hpSlider.animation.Play("2",-1);
		yield return new WaitForSeconds(.5f);
		jingling.animation.Play("3",-1);
		// Stage 3 is the base that AddHP counts up from.
		currentAniNameJL = "3";
		isTouchEnabled = true;
	}

	private IEnumerator TouchTrue(PinYinManager pinyin)
	{
		// Bubble animation names are numbers: a correct tap plays the current name plus one and a
		// wrong tap plus two. For a bubble showing 1 that is 2 or 3, and QPEventHandler answers
		// both by scaling the tapped bubble to zero.
		var currentName = pinyin.PYTarget.GetComponent<UnityArmatureComponent>().animation.lastAnimationName;
		pinyin.PYTarget.GetComponent<UnityArmatureComponent>().animation.Play((int.Parse(currentName)+1).ToString(),1);
		AddHP();
		
		//播放touch true 音效
		touchTrueTimes++;
		// touchTrueTimes is already incremented, so the prompt below names the next word; the wait
		// lasts as long as the correct-tap clip.
		yield return new WaitForSeconds( PlayTouchAudio(true).length);
		
		
		// After the eighth correct tap nothing is prompted and touch stays off, so
		// audioIndexRandom_list is never read at index 8; the ending runs through the light ball
		// instead.
		if (touchTrueTimes<8)
		{
			//如果点错的数据不为空，则重新显示刚刚点击过而且点错的数据
			if (faultQPs.Count>0)
			{
				PlayCustomAudio(qipaoAudio,qipao4);
				// Wrongly tapped bubbles come back only after a correct tap, not right after the
				// mistake.
				ReshowQP();
				faultQPs.Clear();
			}
			
			yield return new WaitForSeconds(.33f);
			PlayCustomAudio(audioPlayer,word_audioes[audioIndexRandom_list[touchTrueTimes]-1]);
			print(audioIndexRandom_list[touchTrueTimes]);
			yield return new WaitForSeconds(.5f);
			isTouchEnabled = true;
		}

	}

	private IEnumerator TouchFalse(PinYinManager pinyin)
	{
		var currentName = pinyin.PYTarget.GetComponent<UnityArmatureComponent>().animation.lastAnimationName;
		// touchTrueTimes is not advanced, so the same word is replayed after the wrong-tap clip.
		pinyin.PYTarget.GetComponent<UnityArmatureComponent>().animation.Play((int.Parse(currentName)+2).ToString(),1);
		NotAddHP();
		//播放touch Fault 音效
		yield return new WaitForSeconds( PlayTouchAudio(false).length);
		PlayCustomAudio(audioPlayer,word_audioes[audioIndexRandom_list[touchTrueTimes]-1]);
		yield return new WaitForSeconds(.5f);
		isTouchEnabled = true;
	}
	
	//四个事件，4，2，3，这三个代表同一种效果
	// 8,6,7这三个代表同一种效果
	// 12，10，11（头向右）这三个代表同一种效果
	//16，14，15（头向左）这三个代表同一种效果
	private void QPEventHandler(string type,EventObject eventObject)
	{
		if (type == EventObject.COMPLETE)
		{
			var name = eventObject.animationState.name;
			//播放弹珠的呼吸动作
			if (name=="4"/*first time touch true效果*/||name== "8"/*first time touch true效果*/
			    ||name== "12"||name== "16"/*二次点错时的效果*/
			    ||name== "20"||name== "24"/*三次点错时的效果*/
			    ||name== "28"||name== "32"/*三次点错时的效果*/)
			{
				var playname = (int.Parse((name))-3).ToString();
				
				eventObject.armature.animation.Play(playname,0);
			}
			//播放1阶段缩放
			else if(
				name == "2"/*first time touch true效果*/||name== "6"/*first time touch true效果*/
				||name== "10"||name== "14"/*二次点错时的效果*/
				||name== "18"||name== "22"/*三次点错时的效果*/
				||name== "26"||name== "30")/*三次点错时的效果*/
			{
				currentTouchQP.PYTarget.transform.localScale = Vector3.zero;

			}
			else if(name=="3"/*first time touch true效果*/||name== "7"/*first time touch true效果*/
			        ||name== "11"||name== "15"/*二次点错时的效果*/
			        ||name== "19"||name== "23"/*三次点错时的效果*/
			        ||name== "27"||name== "31")/*三次点错时的效果*/
			{
				//缩放结束后小珠珠消失
				currentTouchQP.PYTarget.transform.localScale = Vector3.zero;
			}
		}
	}

	private void JingLingEventHandler(string type, EventObject eventObject)
	{
		if (type==EventObject.COMPLETE)
		{
			var name = eventObject.animationState.name;
			// 2, 6 and 13 are the backward animations chosen by NotAddHP; when one ends, the stage
			// saved in currentAniNameJL resumes.
			if (name == "2" || name == "6"||name == "13")
			{
				eventObject.armature.animation.Play(currentAniNameJL,-1);
			}
			else if (name == "12")
			{
				// Stage 12 follows the eighth correct tap; when it ends, jingling returns to 1 and
				// the health bar plays 11.
				eventObject.armature.animation.Play("1",-1);
				PlayCustomAudio(hpAudio,hp11);
				hpSlider.animation.Play("11",-1);
			}
		}
	}

	private void XiaoLuEventHandler(string type, EventObject eventObject)
	{
		if (type == EventObject.COMPLETE)
		{
			var name = eventObject.animationState.name;
			print(name);
			// Completion of 2, which StartCure(false) starts, leads to 3. Completion of 3 leads to
			// 4 and to StartCure(true), which ends the game.
			if (name=="2")
			{
				PlayCustomAudio(xiaoluAudio,xiaolu3);
				eventObject.armature.animation.Play("3",-1);
			}
			else if (name == "3")
			{
				eventObject.armature.animation.Play("4",-1);
				StartCoroutine(StartCure(true));
			}
		}
	}

	private void GuangQiuEventHandler(string type, EventObject eventObject)
	{
		if (type == EventObject.COMPLETE)
		{
			var name = eventObject.animationState.name;
			// 3 is the appearance started in AddHP; when it ends the ball idles on 1 and MoveGQ
			// starts the first leg. 4 is the healing from StartCure(false) and is followed by 2.
			if (name == "3")
			{
				eventObject.armature.animation.Play("1",-1);
				isStartAction = true;
			}
			else if (name == "4")
			{
				eventObject.armature.animation.Play("2",-1);
			}
		}
	}

	private void AddHP()
	{
		// The bar's animation names are numbers, with one stage per correct tap.
		var currentName = hpSlider.animation.lastAnimationName;
		var newName = (int.Parse(currentName) + 1).ToString();
		hpSlider.animation.Play(newName,1);
		
		var currentName_jl = jingling.animation.lastAnimationName;
		string newName_jl = string.Empty;
		
		// Stage 6 is skipped because NotAddHP uses it as the backward animation for stages 7 to 9.
		// With no wrong taps, the stages run 3, 4, 5, 7, 8, 9, 10, 11, 12, which is eight steps
		// for eight correct taps.
		if (currentName_jl == "5")
			newName_jl = "7";
		else
			newName_jl = (int.Parse(currentName_jl) + 1).ToString();

		// Stages 10 to 12 each play their own clip on miqiuAudio.
		if (newName_jl=="10")
		{
			PlayCustomAudio(miqiuAudio,miqiu10);
		}
		else if (newName_jl=="11")
		{
			PlayCustomAudio(miqiuAudio,miqiu11);
		}
		else if (newName_jl=="12")
		{
			PlayCustomAudio(miqiuAudio,miqiu12);
		}
		//save the current state,used to change the state of jingling
		currentAniNameJL = newName_jl;
		
		// Reaching 12 places the light ball at the normal point and plays its appearance;
		// GuangQiuEventHandler starts the movement when that ends.
		if (newName_jl == "12")
		{
			guangqiu.gameObject.SetActive(true);
			guangqiu.transform.position = pos_GQ[0];
			guangqiu.animation.Play("3",-1);
		}
		
		jingling.animation.Play(newName_jl,-1);
	}
	
	//点击的小珠珠不是当前要点击的则不加hp，播放精灵的倒退动画
	private void NotAddHP()
	{
		var currentName = jingling.animation.lastAnimationName;
		string newName = string.Empty;
		// Stages 3 to 5 fall back to 2, stages 7 to 9 to 6, and stages 10 and 11 to 13 with a
		// clip; JingLingEventHandler then restores currentAniNameJL.
		if (currentName=="4"||currentName=="5"||currentName=="3")
		{
			newName = "2";
		}
		else if (currentName == "7" || currentName == "8" || currentName == "9")
		{
			newName = "6";
		}
		else if (currentName == "10" || currentName == "11")
		{
			newName = "13";
			PlayCustomAudio(miqiuAudio,miqiu13);
		}
		
		jingling.animation.Play(newName,1);
	}
	
	//显示点击过而且点错的数据
	private void ReshowQP()
	{
		// InitThirdShow is the same call InitGame uses to show each bubble at the start.
		foreach (var faultQP in faultQPs)
		{
			faultQP.InitThirdShow();
		}
	}
	
	/// <summary>
	/// 找到所有的气泡
	/// </summary>
	private void FindAllQP()
	{
		
		GameObject parent = GameObject.Find("qp");
		// Expects children named qp1 to qp8 under qp; bubble i takes the i-th value of
		// qpIndexRandom_list as its Index.
		for (int i = 0; i < 8; i++)
		{
			var qpName = "qp" + (i + 1);
			var childObj = parent.transform.Find(qpName).gameObject;
			childObj.GetComponent<UnityArmatureComponent>().AddEventListener(EventObject.COMPLETE,QPEventHandler);
			var pinyinManager = new PinYinManager(childObj,qpIndexRandom_list[i],GameTimes.Third);
			qps.Add(pinyinManager);
		}
		
	}

	/// <summary>
	/// 找到光球的三个点
	/// </summary>
	private void FindAllPos()
	{
		GameObject parent = GameObject.Find("pos");
		var pos_nor = parent.transform.Find("pos-normal").position;
		var pos_first = parent.transform.Find("pos-first").position;
		var pos_second = parent.transform.Find("pos-second").position;
		// Insertion order sets the indices 0, 1 and 2 that AddHP and MoveGQ rely on.
		pos_GQ.Add(pos_nor);
		pos_GQ.Add(pos_first);
		pos_GQ.Add(pos_second);
	}

	/// <summary>
	/// 生成打乱顺序的1到8
	/// </summary>
	private int[] RandomList()
	{
		int[] _list = new []{1,2,3,4,5,6,7,8};
		//打乱小珠珠的位置
		for (int i = 0; i < _list.Length; i++)
		{
			// Random.Range with int arguments excludes the maximum, so random is 0 to 7. Each slot
			// is swapped with a random one, so the array stays a permutation of 1 to 8 with no
			// duplicates.
			int random = Random.Range(0, _list.Length);
			int temp = _list[random];
			int temp_2 = _list[i];
			_list[i] = temp;
			_list[random] = temp_2;
		}

		return _list;
	}

	private IEnumerator StartCure(bool isCureOver)
	{
		// With false, the healing clip and animation play, and after 2 s xiaolu plays 2, whose
		// completion chain calls this again with true. With true, the ball plays 5, the panel
		// shows after 1.5 s, finishGames is broadcast, and after 5 s Loading is loaded with
		// curGameName set to Main_Scene.
		if (!isCureOver)
		{
			PlayCustomAudio(guangqiuAudio,addHp);
			guangqiu.animation.Play("4",-1);
			yield return new WaitForSeconds(2f);
			xiaolu.animation.Play("2",-1);
		}
		else
		{
			guangqiu.animation.Play("5",-1);
			yield return new WaitForSeconds(1.5f);
			//播放游戏结束面板
			_gameOver.SetActive(true);
			Messenger.Broadcast("finishGames");
			yield return new WaitForSeconds(5f);
			CommonData.curGameName = "Main_Scene";
			SceneManager.LoadScene("Loading");

		}
	}


	private void MoveGQ(float time,bool isFirstTimes)
	{
		// lerpT is advanced before dividing. With actionTime 2, time_t is 0.5 after 1 s and the
		// ball is halfway; Vector3.Lerp clamps t at 1, so overshoot on the last frame lands on the
		// target.
		var time_t = (lerpT+=Time.deltaTime)/time;
		if (isFirstTimes)
		{
			guangqiu.transform.position = Vector3.Lerp(pos_GQ[0],pos_GQ[1],time_t);
		}
		else
		{
			guangqiu.transform.position = Vector3.Lerp(pos_GQ[1],pos_GQ[2],time_t);
		}

		// Toggling isFirstTimeMove marks the leg as done. After the first leg, lanbetroSay runs
		// before the second; after the second, healing starts.
		if (lerpT>=actionTime)
		{
			lerpT = 0f;
			isStartAction = false;
			isFirstTimeMove = !isFirstTimeMove;
			if (!isFirstTimeMove)
			{
				StartCoroutine(lanbetroSay());
			}
			else
			{
				StartCoroutine(StartCure(false));
			}
		} 
	}

	private IEnumerator lanbetroSay()
	{
		// Setting isStartAction after the narration starts the second leg, from pos_GQ[1] to
		// pos_GQ[2].
		PlayCustomAudio(audioPlayer,lanbetro_end);
		yield return new WaitForSeconds(lanbetro_end.length);
		isStartAction = true;
		
	}

	/// <summary>
	/// Returns the clip it played so callers can wait for its length; these sounds go through
	/// audioPlayer, not qipaoAudio.
	/// </summary>
	private AudioClip PlayTouchAudio(bool isTrue)
	{
		if (isTrue)
		{
			PlayCustomAudio(audioPlayer, qipao2);
			return qipao2;
		}
		else
		{
			PlayCustomAudio(audioPlayer, qipao3);
			return qipao3;
		}
	}

	private void PlayCustomAudio(AudioSource player,AudioClip clip)
	{
		// Assigning the clip replaces whatever this source was playing.
		player.clip = clip;
		player.loop = false;
		player.Play();
	}

	/// <summary>
	/// Clips are fetched by name through GetObjectParam, overwriting any inspector values.
	/// AudioSources come from child objects with fixed names, so a missing child gives a null
	/// reference here.
	/// </summary>
	private void InitAudio()
	{
		audio_lv = GetObjectParam<AudioClip>("audio_lv");
		audio_lu = GetObjectParam<AudioClip>("audio_lu");
		audio_nv = GetObjectParam<AudioClip>("audio_nv");
		audio_ni = GetObjectParam<AudioClip>("audio_ni");
		audio_tu = GetObjectParam<AudioClip>("audio_tu");
		audio_ti = GetObjectParam<AudioClip>("audio_ti");
		audio_di = GetObjectParam<AudioClip>("audio_di");
		audio_da = GetObjectParam<AudioClip>("audio_da");
		word_audioes = new AudioClip[]{audio_da,
			audio_di,
			audio_lu,
			audio_lv,
			audio_ni,
			audio_nv,
			audio_tu,
			audio_ti
		};

		lanbetro_start = GetObjectParam<AudioClip>("lanbetro_start");
		lanbetro_end = GetObjectParam<AudioClip>("lanbetro_end");
		
		touch_right1 = GetObjectParam<AudioClip>("touch_right1");
		touch_right2 = GetObjectParam<AudioClip>("touch_right2");
		touch_right3 = GetObjectParam<AudioClip>("touch_right3");
		touch_right4 = GetObjectParam<AudioClip>("touch_right4");
		touch_right5 = GetObjectParam<AudioClip>("touch_right5");
		
		touch_right_audioes = new AudioClip[]{touch_right1,touch_right2,
			touch_right3,touch_right4,touch_right5};
		
		touchFault1 = GetObjectParam<AudioClip>("touch_fault1");
		touchFault2 = GetObjectParam<AudioClip>("touch_fault2");
		touchFault3 = GetObjectParam<AudioClip>("touch_fault3");
		touchFault4 = GetObjectParam<AudioClip>("touch_fault4");
		touchFault5 = GetObjectParam<AudioClip>("touch_fault5");
		touchFault6 = GetObjectParam<AudioClip>("touch_fault6");
		
		touch_fault_audioes = new AudioClip[]{touchFault1,touchFault2,
			touchFault3,touchFault4,touchFault5,touchFault6};
		
		miqiuAudio = transform.Find("miqiuAudio").GetComponent<AudioSource>();
		miqiu10 = GetObjectParam<AudioClip>("miqiu10");
		miqiu11 = GetObjectParam<AudioClip>("miqiu11");
		miqiu12 = GetObjectParam<AudioClip>("miqiu12");
		miqiu13 = GetObjectParam<AudioClip>("miqiu13");
		
		hpAudio = transform.Find("hpAudio").GetComponent<AudioSource>();
		hp1 = GetObjectParam<AudioClip>("hp1");
		hp11 = GetObjectParam<AudioClip>("hp11");
		
		xiaoluAudio = transform.Find("xiaoluAudio").GetComponent<AudioSource>();
		xiaolu3 = GetObjectParam<AudioClip>("xiaolu3");
		
		qipaoAudio = transform.Find("qipaoAudio").GetComponent<AudioSource>();
		qipao2 = GetObjectParam<AudioClip>("qipao2");
		qipao3 = GetObjectParam<AudioClip>("qipao3");
		qipao4 = GetObjectParam<AudioClip>("qipao4");
		qipaoshow = GetObjectParam<AudioClip>("qipaoshow");
		
		guangqiuAudio = transform.Find("guangqiuAudio").GetComponent<AudioSource>();
		addHp = GetObjectParam<AudioClip>("addHp");
		
	}
}
