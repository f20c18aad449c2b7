/*
 * Runs a tapping round: eight mouse entries get distinct type values, a spoken prompt names one,
 * and the player taps the mouse whose entry holds that type. Start finds scene objects, loads
 * clips through initAudio, builds the list in initMouse, then starts the chain startGame,
 * ChooseCharacter, ChooseCharacterTarget. Update raycasts each click and starts chooseRight or
 * chooseWrong. chooseRight either moves the prompt to the next list entry through
 * resetChooseCharacterTarget or, once every entry is used, runs GameOver. The coroutines and
 * Update share chooseCharacter, listIndex and touchEnable, which blocks input while feedback
 * plays.
 */
using UnityEngine;
using System.Collections;
using DragonBones;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
public class ancientTree_all_3 : ILMonoBehaviour {

	public GameObject audioPlayer_Object;
	/// <summary>
	/// Single source for prompts and feedback. PlayCustomAudio swaps its clip, so each new clip
	/// cuts off whatever was playing on it.
	/// </summary>
	private AudioSource audioPlayer;
	public GameObject audioPlayer_Object_Bg;
	/// <summary>
	/// A separate source, so the looping background keeps playing while prompts and feedback
	/// replace each other on audioPlayer.
	/// </summary>
	private AudioSource audioPlayerBg;

	private AudioClip lanbetroBegin;
	private AudioClip audio_ji,audio_qi,audio_xi,audio_ge,audio_ke,audio_he,audio_hu,audio_ku;
	/// <summary>
	/// These are public, but initAudio overwrites every one of them from GetObjectParam, so values
	/// assigned on the component are replaced in Start.
	/// </summary>
	public AudioClip audioCommon_wrong1,audioCommon_wrong2,audioCommon_wrong3,audioCommon_wrong4,audioCommon_wrong5,audioCommon_wrong6;
	public AudioClip audioCommon_right1,audioCommon_right2,audioCommon_right3,audioCommon_right4,audioCommon_right5;

	public AudioClip ancientTree_3_bg;
	public AudioClip appear_3,mouse_2,mouse_4,mouse_5,mouse_6;
	private AudioClip lanbetroEnd;

	/// <summary>
	/// Filled in the order mouse1 to mouse8, so list index i belongs to the object named
	/// ancientTree_mouse(i+1). Update's hard-coded indices depend on this order.
	/// </summary>
	private List<ancientTree_mouseMode> _mouseList;

	private UnityArmatureComponent _mouse1,_mouse2,_mouse3,_mouse4,_mouse5,_mouse6,_mouse7,_mouse8;
	private GameObject _mouseObject1,_mouseObject2,_mouseObject3,_mouseObject4,_mouseObject5,_mouseObject6,_mouseObject7,_mouseObject8;
	private UnityArmatureComponent _character1,_character2,_character3,_character4,_character5,_character6,_character7,_character8;
	private GameObject _mouses,_characters;


	/// <summary>
	/// Type value the player must tap next, read from the target entry's getType.
	/// </summary>
	private int chooseCharacter;
	/// <summary>
	/// Index of the current target entry. It grows by one per correct pick and is only wrapped with
	/// %8 where resetChooseCharacterTarget reads it.
	/// </summary>
	private int listIndex;

	/// <summary>
	/// Gates Update's click handling. It is cleared on any accepted hit before a feedback coroutine
	/// starts, so a second click can't start a second one. GameOver never sets it again, so input
	/// stays off at the end.
	/// </summary>
	private bool touchEnable;

   private GameObject _gameOver;
	// Use this for initialization
	void Start () {
		// GameObject.Find only returns active objects, so the panel is looked up before it is
		// hidden. GameOver reactivates it.
		_gameOver=GameObject.Find("GameOver_new_1");
		_gameOver.SetActive(false);
		_mouseList=new List<ancientTree_mouseMode>();
		//初始化模型
		touchEnable=false;


		_mouses=GameObject.Find("ancientTree_mouses");
		// Must be found while active: initMouse hides it and ChooseCharacter shows it again once
		// types are set.
		_characters=GameObject.Find("ancientTree_3_characters");

		_mouseObject1=GameObject.Find("ancientTree_mouse1");
		_mouseObject2=GameObject.Find("ancientTree_mouse2");


		// Order matters. initAudio sets audioPlayer and lanbetroBegin, which startGame uses, and
		// initMouse fills _mouseList before ChooseCharacter walks it.
		initAudio ();
		initMouse ();
		StartCoroutine (startGame ());

		// Background starts on its own source in the same frame as the intro, so the intro does
		// not interrupt it.
		PlayCustomBgAudio (ancientTree_3_bg,true);
	}

	IEnumerator startGame(){
		PlayCustomAudio(lanbetroBegin, false);
		// The chain waits the intro clip's full length before types are assigned.
		yield return new WaitForSeconds(lanbetroBegin.length);
		StartCoroutine (ChooseCharacter ());
	}


	IEnumerator ChooseCharacter(){
		// The int overload gives 0 to 6. Each entry then gets the next value mod 8: a start of 6
		// gives types 7,0,1,2,3,4,5,6 for entries 0 to 7. So the eight entries always hold
		// distinct values 0 to 7 in rotated order.
		int characterIndex = Random.Range (0, 7);

		// PlayClipAtPoint uses a temporary source, so this effect doesn't stop audioPlayer or the
		// background.
		AudioSource.PlayClipAtPoint(appear_3, new Vector3(0,0,-10), 1);
		for(int i=0;i<_mouseList.Count;i++){
			_mouseList[i].setType((++characterIndex)%8);
		}
		_characters.SetActive(true);
		// One-second pause between revealing the entries and the first prompt.
		yield return new WaitForSeconds(1);
		StartCoroutine (ChooseCharacterTarget ());
	}

	IEnumerator ChooseCharacterTarget(){
		// Input opens before the prompt plays, so a tap is accepted while the prompt is still
		// speaking.
		touchEnable=true;
		// The int overload excludes the maximum, so with eight entries the first target index is 0
		// to 6.
		listIndex = Random.Range (0, _mouseList.Count-1);
		chooseCharacter = _mouseList[listIndex].getType ();
		// Each case plays the matching prompt and ends the coroutine after its length. A type
		// matching none of the cases plays nothing.
		switch (chooseCharacter) {
		case ancientTree_mouseMode.GE:
			PlayCustomAudio(audio_ge, false);
			yield return new WaitForSeconds(audio_ge.length);
			break;
		case ancientTree_mouseMode.HU:
			PlayCustomAudio(audio_hu, false);
			yield return new WaitForSeconds(audio_hu.length);
			break;
		case ancientTree_mouseMode.KE:
			PlayCustomAudio(audio_ke, false);
			yield return new WaitForSeconds(audio_ke.length);
			break;
		case ancientTree_mouseMode.KU:
			PlayCustomAudio(audio_ku, false);
			yield return new WaitForSeconds(audio_ku.length);
			break;
		case ancientTree_mouseMode.HE:
			PlayCustomAudio(audio_he, false);
			yield return new WaitForSeconds(audio_he.length);
			break;
		case ancientTree_mouseMode.JI:
			PlayCustomAudio(audio_ji, false);
			yield return new WaitForSeconds(audio_ji.length);
			break;
		case ancientTree_mouseMode.QI:
			PlayCustomAudio(audio_qi, false);
			yield return new WaitForSeconds(audio_qi.length);
			break;
		case ancientTree_mouseMode.XI:
			PlayCustomAudio(audio_xi, false);
			yield return new WaitForSeconds(audio_xi.length);
			break;
		}
	}
	/// <summary>
	/// Runs after each correct pick that doesn't end the game. It calls mouseReShow on every unused
	/// entry, each with its own appear effect, then advances the target by one entry and speaks its
	/// prompt.
	/// </summary>
	IEnumerator resetChooseCharacterTarget(){
		for (int i = 0; i < _mouseList.Count; i++) {
			if(!_mouseList[i].getUsed()){
				AudioSource.PlayClipAtPoint(appear_3, new Vector3(0,0,-10), 1);
				_mouseList [i].mouseReShow ();
			}
		}

		touchEnable=true;
		listIndex++;
		// listIndex itself keeps growing and only the read is wrapped. A first target of 6 moves
		// to 7, then to 0, then 1.
		chooseCharacter = _mouseList[listIndex%8].getType ();

		switch (chooseCharacter) {
		case ancientTree_mouseMode.GE:
			PlayCustomAudio(audio_ge, false);
			yield return new WaitForSeconds(audio_ge.length);
			break;
		case ancientTree_mouseMode.HU:
			PlayCustomAudio(audio_hu, false);
			yield return new WaitForSeconds(audio_hu.length);
			break;
		case ancientTree_mouseMode.KE:
			PlayCustomAudio(audio_ke, false);
			yield return new WaitForSeconds(audio_ke.length);
			break;
		case ancientTree_mouseMode.KU:
			PlayCustomAudio(audio_ku, false);
			yield return new WaitForSeconds(audio_ku.length);
			break;
		case ancientTree_mouseMode.HE:
			PlayCustomAudio(audio_he, false);
			yield return new WaitForSeconds(audio_he.length);
			break;
		case ancientTree_mouseMode.JI:
			PlayCustomAudio(audio_ji, false);
			yield return new WaitForSeconds(audio_ji.length);
			break;
		case ancientTree_mouseMode.QI:
			PlayCustomAudio(audio_qi, false);
			yield return new WaitForSeconds(audio_qi.length);
			break;
		case ancientTree_mouseMode.XI:
			PlayCustomAudio(audio_xi, false);
			yield return new WaitForSeconds(audio_xi.length);
			break;


		}
	}

	/// <summary>
	/// Replays the prompt for the current chooseCharacter without changing the target; chooseWrong
	/// uses it.
	/// </summary>
	IEnumerator playCharacterAudio(){
		switch (chooseCharacter) {
		case ancientTree_mouseMode.GE:
			PlayCustomAudio(audio_ge, false);
			yield return new WaitForSeconds(audio_ge.length);
			break;
		case ancientTree_mouseMode.HU:
			PlayCustomAudio(audio_hu, false);
			yield return new WaitForSeconds(audio_hu.length);
			break;
		case ancientTree_mouseMode.KE:
			PlayCustomAudio(audio_ke, false);
			yield return new WaitForSeconds(audio_ke.length);
			break;
		case ancientTree_mouseMode.KU:
			PlayCustomAudio(audio_ku, false);
			yield return new WaitForSeconds(audio_ku.length);
			break;
		case ancientTree_mouseMode.HE:
			PlayCustomAudio(audio_he, false);
			yield return new WaitForSeconds(audio_he.length);
			break;
		case ancientTree_mouseMode.JI:
			PlayCustomAudio(audio_ji, false);
			yield return new WaitForSeconds(audio_ji.length);
			break;
		case ancientTree_mouseMode.QI:
			PlayCustomAudio(audio_qi, false);
			yield return new WaitForSeconds(audio_qi.length);
			break;
		case ancientTree_mouseMode.XI:
			PlayCustomAudio(audio_xi, false);
			yield return new WaitForSeconds(audio_xi.length);
			break;

		}
	}

	/// <summary>
	/// Each block pairs ancientTree_mouseN with ancientTree_3_characterN into one entry that starts
	/// unused. If an object is missing, GameObject.Find returns null and the chained GetComponent
	/// throws.
	/// </summary>
	void initMouse(){
		_mouse1 = GameObject.Find ("ancientTree_mouse1").GetComponent<UnityArmatureComponent> ();
		_character1 = GameObject.Find ("ancientTree_3_character1").GetComponent<UnityArmatureComponent> ();
		ancientTree_mouseMode mode1 = new ancientTree_mouseMode ();
		// Stores the mouse's scene position at setup time; later movement of the object is not
		// reflected.
		mode1.setPos (GameObject.Find ("ancientTree_mouse1").transform.position);
		mode1.setMouseNode (_mouse1);
		mode1.setNode (_character1);
		mode1.setUsed (false);
		_mouseList.Add (mode1);

		_mouse2 = GameObject.Find ("ancientTree_mouse2").GetComponent<UnityArmatureComponent> ();
		_character2 = GameObject.Find ("ancientTree_3_character2").GetComponent<UnityArmatureComponent> ();
		mode1 = new ancientTree_mouseMode ();
		mode1.setPos (GameObject.Find ("ancientTree_mouse2").transform.position);
		mode1.setMouseNode (_mouse2);
		mode1.setNode (_character2);
		mode1.setUsed (false);
		_mouseList.Add (mode1);

		_mouse3 = GameObject.Find ("ancientTree_mouse3").GetComponent<UnityArmatureComponent> ();
		_character3 = GameObject.Find ("ancientTree_3_character3").GetComponent<UnityArmatureComponent> ();
		mode1 = new ancientTree_mouseMode ();
		mode1.setPos (GameObject.Find ("ancientTree_mouse3").transform.position);
		mode1.setMouseNode (_mouse3);
		mode1.setNode (_character3);
		mode1.setUsed (false);
		_mouseList.Add (mode1);

		_mouse4 = GameObject.Find ("ancientTree_mouse4").GetComponent<UnityArmatureComponent> ();
		_character4 = GameObject.Find ("ancientTree_3_character4").GetComponent<UnityArmatureComponent> ();
		mode1 = new ancientTree_mouseMode ();
		mode1.setPos (GameObject.Find ("ancientTree_mouse4").transform.position);
		mode1.setMouseNode (_mouse4);
		mode1.setNode (_character4);
		mode1.setUsed (false);
		_mouseList.Add (mode1);

		_mouse5 = GameObject.Find ("ancientTree_mouse5").GetComponent<UnityArmatureComponent> ();
		_character5 = GameObject.Find ("ancientTree_3_character5").GetComponent<UnityArmatureComponent> ();
		mode1 = new ancientTree_mouseMode ();
		mode1.setPos (GameObject.Find ("ancientTree_mouse5").transform.position);
		mode1.setMouseNode (_mouse5);
		mode1.setNode (_character5);
		mode1.setUsed (false);
		_mouseList.Add (mode1);

		_mouse6 = GameObject.Find ("ancientTree_mouse6").GetComponent<UnityArmatureComponent> ();
		_character6 = GameObject.Find ("ancientTree_3_character6").GetComponent<UnityArmatureComponent> ();
		mode1 = new ancientTree_mouseMode ();
		mode1.setPos (GameObject.Find ("ancientTree_mouse6").transform.position);
		mode1.setMouseNode (_mouse6);
		mode1.setNode (_character6);
		mode1.setUsed (false);
		_mouseList.Add (mode1);

		_mouse7 = GameObject.Find ("ancientTree_mouse7").GetComponent<UnityArmatureComponent> ();
		_character7 = GameObject.Find ("ancientTree_3_character7").GetComponent<UnityArmatureComponent> ();
		mode1 = new ancientTree_mouseMode ();
		mode1.setPos (GameObject.Find ("ancientTree_mouse7").transform.position);
		mode1.setMouseNode (_mouse7);
		mode1.setNode (_character7);
		mode1.setUsed (false);
		_mouseList.Add (mode1);

		_mouse8 = GameObject.Find ("ancientTree_mouse8").GetComponent<UnityArmatureComponent> ();
		_character8 = GameObject.Find ("ancientTree_3_character8").GetComponent<UnityArmatureComponent> ();
		mode1 = new ancientTree_mouseMode ();
		mode1.setPos (GameObject.Find ("ancientTree_mouse8").transform.position);
		mode1.setMouseNode (_mouse8);
		mode1.setNode (_character8);
		mode1.setUsed (false);
		_mouseList.Add (mode1);
		// Hidden until ChooseCharacter has assigned types to every entry.
		_characters.SetActive (false);
	}

	/// <summary>
	/// Every clip and both players are fetched by key through GetObjectParam. The player objects
	/// must each carry an AudioSource, or later Play calls fail.
	/// </summary>
	void initAudio(){
		audioPlayer_Object = GetObjectParam<GameObject>("audioPlayer");
		audioPlayer = audioPlayer_Object.GetComponent<AudioSource>();
		audioPlayer_Object_Bg = GetObjectParam<GameObject>("audioPlayerBg");
		audioPlayerBg = audioPlayer_Object_Bg.GetComponent<AudioSource>();
		lanbetroBegin=GetObjectParam<AudioClip>("lanbetroBegin");
		audio_ji=GetObjectParam<AudioClip>("audio_ji");
		audio_qi=GetObjectParam<AudioClip>("audio_qi");
		audio_xi=GetObjectParam<AudioClip>("audio_xi");
		audio_ge=GetObjectParam<AudioClip>("audio_ge");
		audio_ke=GetObjectParam<AudioClip>("audio_ke");
		audio_he=GetObjectParam<AudioClip>("audio_he");
		audio_hu=GetObjectParam<AudioClip>("audio_hu");
		audio_ku=GetObjectParam<AudioClip>("audio_ku");
		audioCommon_wrong1=GetObjectParam<AudioClip>("audioCommon_wrong1");
		audioCommon_wrong2=GetObjectParam<AudioClip>("audioCommon_wrong2");
		audioCommon_wrong3=GetObjectParam<AudioClip>("audioCommon_wrong3");
		audioCommon_wrong4=GetObjectParam<AudioClip>("audioCommon_wrong4");
		audioCommon_wrong5=GetObjectParam<AudioClip>("audioCommon_wrong5");
		audioCommon_wrong6=GetObjectParam<AudioClip>("audioCommon_wrong6");
		audioCommon_right1=GetObjectParam<AudioClip>("audioCommon_right1");
		audioCommon_right2=GetObjectParam<AudioClip>("audioCommon_right2");
		audioCommon_right3=GetObjectParam<AudioClip>("audioCommon_right3");
		audioCommon_right4=GetObjectParam<AudioClip>("audioCommon_right4");
		audioCommon_right5=GetObjectParam<AudioClip>("audioCommon_right5");
		ancientTree_3_bg=GetObjectParam<AudioClip>("ancientTree_3_bg");
		appear_3=GetObjectParam<AudioClip>("appear_3");
		mouse_4=GetObjectParam<AudioClip>("mouse_4");
		mouse_5=GetObjectParam<AudioClip>("mouse_5");
		mouse_6=GetObjectParam<AudioClip>("mouse_6");
		mouse_2=GetObjectParam<AudioClip>("mouse_2");
		// The key differs from the field name: the end clip is stored under ancientTree_3_end.
		lanbetroEnd=GetObjectParam<AudioClip>("ancientTree_3_end");
	}

	/// <summary>
	/// Plays the end clip and waits its length, then shows the panel and broadcasts finishGames.
	/// After four more seconds it sets CommonData.curGameName and loads the Loading scene.
	/// </summary>
	IEnumerator GameOver(){
		PlayCustomAudio(lanbetroEnd, false);
		yield return new WaitForSeconds(lanbetroEnd.length);
		_gameOver.SetActive(true);
		Messenger.Broadcast("finishGames");
		yield return new WaitForSeconds(4.0f);
		CommonData.curGameName = "Main_Scene";

		SceneManager.LoadScene("Loading");
	}

	/// <summary>
	/// _index is the entry Update matched. Update has already called setUsed(true), so the
	/// completion check below counts it.
	/// </summary>
	IEnumerator chooseRight(int _index){
　　 AudioSource.PlayClipAtPoint(mouse_2, new Vector3(0,0,-10), 1);
		_mouseList [_index].mouseShot ();
		_mouseList [_index].hide ();
// The int overload excludes 6, so right1..right5 are all picked.
　　int rightAudio=Random.Range(1,6);
		// Waits for the chosen praise clip's length before the hide animation.
		switch (rightAudio) {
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
		// Extra 0.2 second gap after the praise clip before the mouse hides.
		yield return new WaitForSeconds(0.2f);
		AudioSource.PlayClipAtPoint(mouse_4, new Vector3(0,0,-10), 1);
		_mouseList [_index].mouseRightHide ();
		// Any entry still unused keeps the round going. Only when all eight are used does it run
		// GameOver instead of moving the target.
		bool isEnd=true;
		for (int i = 0; i < _mouseList.Count; i++) {
			if(!_mouseList[i].getUsed()){
				isEnd=false;
			}
		}
		if (isEnd) {
			StartCoroutine(GameOver());
		} else {
			StartCoroutine (resetChooseCharacterTarget ());
		}

	}

	/// <summary>
	/// A wrong tap marks nothing used and keeps the same target. The mouse laughs and the entry
	/// plays its wrong animation, then after two seconds the mouse hides and the same prompt
	/// replays.
	/// </summary>
	IEnumerator chooseWrong(int _index){
		AudioSource.PlayClipAtPoint(mouse_6, new Vector3(0,0,-10), 1);
　　　_mouseList [_index].mouseLaugh ();
		_mouseList [_index].wrong ();
		yield return new WaitForSeconds(2);	
　　　_mouseList [_index].mouseHide ();
		StartCoroutine(playCharacterAudio());
		// Input reopens as soon as the replay starts, not after it ends, because StartCoroutine
		// returns at the coroutine's first yield.
		touchEnable=true;
	}


	// Update is called once per frame
	void Update () {
		// A click only counts on the frame the left button goes down, and only while touchEnable
		// is set. Camera.main must exist, and the mice need 3D colliders for Physics.Raycast to
		// hit them.
		if(touchEnable && Input.GetMouseButtonDown(0)){
			Ray ray=Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;
			if(Physics.Raycast(ray,out hit)) {
				// Each branch maps an object name to its list index. An unused entry of the target
				// type is a correct pick. Otherwise a visible, unused entry is a wrong pick, and
				// taps on used or hidden entries do nothing.
				if(hit.collider.gameObject.name=="ancientTree_mouse1") {
					if(!_mouseList[0].getUsed() &&_mouseList[0].getType()==chooseCharacter){
						touchEnable=false;
						// Marked used here, before chooseRight runs, so its completion check
						// includes this entry.
						_mouseList [0].setUsed (true);
						StartCoroutine (chooseRight (0));
					}else if(!_mouseList[0].getIsHide()&& !_mouseList[0].getUsed()){
						touchEnable=false;
						StartCoroutine(chooseWrong(0));
					}
				} else if(hit.collider.gameObject.name=="ancientTree_mouse2") {
					if(!_mouseList[1].getUsed() &&_mouseList[1].getType()==chooseCharacter){
						touchEnable=false;
						_mouseList [1].setUsed (true);
						StartCoroutine (chooseRight (1));
					}else if(!_mouseList[1].getIsHide()&& !_mouseList[1].getUsed()){
						touchEnable=false;
						StartCoroutine(chooseWrong(1));
					}

				} else if(hit.collider.gameObject.name=="ancientTree_mouse3") {
					if(!_mouseList[2].getUsed() &&_mouseList[2].getType()==chooseCharacter){
						touchEnable=false;
						_mouseList [2].setUsed (true);
						StartCoroutine (chooseRight (2));
					}else if(!_mouseList[2].getIsHide()&& !_mouseList[2].getUsed()){
						touchEnable=false;
						StartCoroutine(chooseWrong(2));
					}
				} else if(hit.collider.gameObject.name=="ancientTree_mouse4") {
					if(!_mouseList[3].getUsed() &&_mouseList[3].getType()==chooseCharacter){
						touchEnable=false;
						_mouseList [3].setUsed (true);
						StartCoroutine (chooseRight (3));
					}else if(!_mouseList[3].getIsHide()&& !_mouseList[3].getUsed()){
						touchEnable=false;
						StartCoroutine(chooseWrong(3));
					}	
				} else if(hit.collider.gameObject.name=="ancientTree_mouse5") {
					if(!_mouseList[4].getUsed() &&_mouseList[4].getType()==chooseCharacter){
						touchEnable=false;
						_mouseList [4].setUsed (true);
						StartCoroutine (chooseRight (4));
					}else if(!_mouseList[4].getIsHide()&& !_mouseList[4].getUsed()){
						touchEnable=false;
						StartCoroutine(chooseWrong(4));
					}	
				} else if(hit.collider.gameObject.name=="ancientTree_mouse6") {
					if(!_mouseList[5].getUsed() &&_mouseList[5].getType()==chooseCharacter){
						touchEnable=false;
						_mouseList [5].setUsed (true);
						StartCoroutine (chooseRight (5));
					}else if(!_mouseList[5].getIsHide()&& !_mouseList[5].getUsed()){
						touchEnable=false;
						StartCoroutine(chooseWrong(5));
					}
				} else if(hit.collider.gameObject.name=="ancientTree_mouse7") {
					if(!_mouseList[6].getUsed() &&_mouseList[6].getType()==chooseCharacter){
						touchEnable=false;
						_mouseList [6].setUsed (true);
						StartCoroutine (chooseRight (6));
					}else if(!_mouseList[6].getIsHide()&& !_mouseList[6].getUsed()){
						touchEnable=false;
						StartCoroutine(chooseWrong(6));
					}
				} else if(hit.collider.gameObject.name=="ancientTree_mouse8") {
					if(!_mouseList[7].getUsed() &&_mouseList[7].getType()==chooseCharacter){
						touchEnable=false;
						_mouseList [7].setUsed (true);
						StartCoroutine (chooseRight (7));
					}else if(!_mouseList[7].getIsHide()&& !_mouseList[7].getUsed()){
						touchEnable=false;
						StartCoroutine(chooseWrong(7));
					}
				}
			}
		}
	}



	/// <summary>
	/// Assigning a new clip replaces whatever audioPlayer was playing. loop is set after Play and
	/// still applies to this playback.
	/// </summary>
	void PlayCustomAudio(AudioClip clip, bool isLoop){
		audioPlayer.clip = clip;
		audioPlayer.Play ();
		audioPlayer.loop = isLoop;
	}
	/// <summary>
	/// Same as PlayCustomAudio but on the background source, so the two never cut each other off.
	/// </summary>
	void PlayCustomBgAudio(AudioClip clip, bool isLoop){
		audioPlayerBg.clip = clip;
		audioPlayerBg.Play ();
		audioPlayerBg.loop = isLoop;
	}
}
