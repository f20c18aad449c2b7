/*
 * Runs a seven-round listening game: each round the shells open, a spoken prompt names one of
 * seven characters, and the player taps the matching character under a shell. Start loads the
 * clips, builds the seven shell/character pairs and the two parallel circle lists, then chains
 * game_start, shellShow, showCharacter and showAudio. Update turns taps into chooseRight or
 * chooseWrong. A wrong pick hides that character and replays the same prompt, while a right pick
 * leaves input off until the "showCircle" message arrives. showCircle fills the next circle and
 * either schedules another round or, after the seventh, plays the carve animation whose completion
 * leads to game_end and the Loading scene; finished_index and character_choose carry the state
 * between these steps.
 */
using System;
using LitJson;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;
using UnityEngine.SceneManagement;

public class tortoise_1_all : ILMonoBehaviour
{
	//shell_Layer
	private UnityArmatureComponent _shell_1;
	private UnityArmatureComponent _shell_2;
	private UnityArmatureComponent _shell_3;
	private UnityArmatureComponent _shell_4;
	private UnityArmatureComponent _shell_5;
	private UnityArmatureComponent _shell_6;
	private UnityArmatureComponent _shell_7;

	//Character_Layer
	private UnityArmatureComponent _character_1;
	private UnityArmatureComponent _character_2;
	private UnityArmatureComponent _character_3;
	private UnityArmatureComponent _character_4;
	private UnityArmatureComponent _character_5;
	private UnityArmatureComponent _character_6;
	private UnityArmatureComponent _character_7;

	//circle
	private UnityArmatureComponent circle_1;
	private UnityArmatureComponent circle_2;
	private UnityArmatureComponent circle_3;
	private UnityArmatureComponent circle_4;
	private UnityArmatureComponent circle_5;
	private UnityArmatureComponent circle_6;
	private UnityArmatureComponent circle_7;

	/// <summary>
	/// One entry per shell/character pair. Index i is tied to the scene objects with suffix i+1,
	/// and Update relies on this when it maps collider names to indices.
	/// </summary>
	private List<tortoise_CharacterMode> _characterList;
	/// <summary>
	/// Circle markers, one per round, kept parallel with _circle_1_List; both lists are indexed by
	/// finished_index.
	/// </summary>
	private List<UnityArmatureComponent> _circle_List;
	/// <summary>
	/// Finished-character armatures shown inside each circle; their COMPLETE events go to
	/// CharacterAnimationEventHandler.
	/// </summary>
	private List<UnityArmatureComponent> _circle_1_List;

	/// <summary>
	/// carve
	/// </summary>
	private UnityArmatureComponent tortoise_1_carve;

	public GameObject audioPlayer_Object;
	/// <summary>
	/// Shared voice source for prompts, praise, wrong-answer lines and the end clip. One-shot
	/// effects use AudioSource.PlayClipAtPoint instead, so they do not cut these off.
	/// </summary>
	public AudioSource audioPlayer;
	public GameObject audioPlayer_Object_Bg;
	/// <summary>
	/// Background source, started with the background music at the end of Start.
	/// </summary>
	private AudioSource audioPlayerBg;
	public AudioClip au_game_begin; //开始音效
	public AudioClip au_si; //巳
	public AudioClip au_shi; //石
	public AudioClip au_ri; //日
	public AudioClip au_zi; //子
	public AudioClip au_zhi; //蜘
	public AudioClip au_ci; //刺
	public AudioClip au_chi; //痴
	public AudioClip audioCommon_wrong1; //猜错音效
	public AudioClip audioCommon_wrong2; //猜错音效
	public AudioClip audioCommon_wrong3; //猜错音效
	public AudioClip audioCommon_wrong4; //猜错音效
	public AudioClip audioCommon_wrong5; //猜错音效
	public AudioClip audioCommon_wrong6; //猜错音效
	public AudioClip audioCommon_right1; //猜对音效
	public AudioClip audioCommon_right2; //猜对音效
	public AudioClip audioCommon_right3; //猜对音效
	public AudioClip audioCommon_right4; //猜对音效
	public AudioClip audioCommon_right5; //猜对音效
	public AudioClip audio_bg; //背景音乐
	public AudioClip audio_end; //结束音乐
	public AudioClip audio_shell_open; //打开龟壳音效

	public AudioClip tortoise_1_click_right; //选对音效
	public AudioClip tortoise_1_click_wrong; //选错音效

	public AudioClip circle_show;   //圆圈音效
	public AudioClip carve_magic;   //雕刻音效

	/// <summary>
	/// Type value named by the current prompt. A tap is right when a character's getType() equals
	/// it, and reShowAudio replays the prompt from it.
	/// </summary>
	private int character_choose;
	/// <summary>
	/// Gate for Update: opened when a prompt starts and closed by any accepted tap, so only one
	/// answer is handled at a time.
	/// </summary>
	private bool touchEnable;
	/// <summary>
	/// Number of completed rounds, from 0 to 6, and the index of the circle filled next. The
	/// seventh success arrives while it is 6.
	/// </summary>
	private int finished_index;
	/// <summary>
	/// Rotating prompt counter that is post-incremented each round. Seven consecutive values give
	/// seven different results of %7+1, so no prompt repeats within the seven rounds.
	/// </summary>
	private int audio_choosed;

	private GameObject _gameOver;

	private void Start()
	{
		// Found before it is deactivated, since GameObject.Find does not return inactive objects.
		_gameOver = GameObject.Find("GameOver_new_1");
		_gameOver.SetActive(false);
		// showCircle is driven by this message rather than called here; receiving it is what ends
		// a correct round.
		Messenger.AddListener("showCircle", showCircle);
		touchEnable = false;
		finished_index = 0;
		character_choose = 1;
		// The int overload excludes the upper bound, so the first counter value is 1 to 6.
		audio_choosed = UnityEngine.Random.Range(1, 7);
		// Loads the sources and clips before anything plays; game_start and the background music
		// below read them.
		initAudio();

		// Like _gameOver, fetched while still active and only then hidden. Its COMPLETE handler
		// later starts game_end.
		tortoise_1_carve = GameObject.Find("tortoise_1_carve").GetComponent<UnityArmatureComponent>();
		tortoise_1_carve.AddEventListener(EventObject.COMPLETE, CarveAnimationEventHandler);
		tortoise_1_carve.gameObject.SetActive(false);

		// The lists must exist before initCharacterList and initCircle fill them.
		_characterList = new List<tortoise_CharacterMode>();
		_circle_List = new List<UnityArmatureComponent>();
		_circle_1_List = new List<UnityArmatureComponent>();
		initCharacterList();
		initCircle();
		StartCoroutine(game_start());
		PlayCustomBgAudio(audio_bg, true);
	}

	/// <summary>
	/// Plays the end clip and waits its length, then shows the game-over object and broadcasts
	/// "finishGames". After four more seconds it sets the next game name and loads the Loading
	/// scene.
	/// </summary>
	private IEnumerator game_end()
	{
		PlayCustomAudio(audio_end, false);
		yield return new WaitForSeconds(audio_end.length);
		_gameOver.SetActive(true);
		Messenger.Broadcast("finishGames");
		yield return new WaitForSeconds(4);
		CommonData.curGameName = "Main_Scene";
		SceneManager.LoadScene("Loading");
	}

	private void CarveAnimationEventHandler(string type, EventObject eventObject)
	{
		switch (type)
		{
			case EventObject.COMPLETE:
				// Only completion of animation "2", which showCircle starts on the last round,
				// ends the game; "3" is then played while game_end runs.
				if (eventObject.animationState.name == "2")
				{
					tortoise_1_carve.animation.Play("3", -1);
					StartCoroutine(game_end());
				}
				break;
		}
	}

	/// <summary>
	/// Collapses every circle and its finished character to zero scale. Both lists hold seven
	/// entries, so one index serves both.
	/// </summary>
	private void hideCircle()
	{
		for (int i = 0; i < _circle_List.Count; i++)
		{
			_circle_List[i].gameObject.transform.localScale = new Vector3(0, 0, 0);
			_circle_1_List[i].gameObject.transform.localScale = new Vector3(0, 0, 0);
		}
	}

	/// <summary>
	/// Handler for "showCircle". It reveals the circle at finished_index and plays the matching
	/// character inside it, which must happen before finished_index advances.
	/// </summary>
	private void showCircle()
	{
		AudioSource.PlayClipAtPoint(circle_show, new Vector3(0, 0, -10), 1f); 
		_circle_List[finished_index].transform.localScale = new Vector3(1, 1, 1);
		_circle_1_List[finished_index].transform.localScale = new Vector3(0.85f, 0.85f, 0.85f);
		showCharacterAction();
		closeShells();
		// Example: after the first success finished_index goes from 0 to 1 and a new round starts
		// two seconds later. The seventh success arrives with finished_index 6 and takes the else
		// branch instead.
		if (finished_index < 6)
		{
			finished_index++;
			StartCoroutine(resetGuess());
		}
		else
		{
			// Final round: shows the carve armature and starts animation "2";
			// CarveAnimationEventHandler picks up its completion.
			tortoise_1_carve.gameObject.SetActive(true);
			AudioSource.PlayClipAtPoint(carve_magic, new Vector3(0, 0, -10), 1f);
			tortoise_1_carve.animation.Play("2", -1);
			hideShells();
			hideCircle();
		}
	}

	/// <summary>
	/// 初始化角色
	/// </summary>
	private void initCharacterList()
	{
		// Builds seven pairs from tortoise_1_shell_1..7 and character_1..7, starting each
		// character on animation "1".
		for (var i = 1; i < 8; i++)
		{
			var _tmp = new tortoise_CharacterMode();
			var shellName = "tortoise_1_shell_" + i;
			_tmp.setShellNode(GameObject.Find(shellName).GetComponent<UnityArmatureComponent>());
			var characterName = "character_" + i;
			GameObject.Find(characterName).GetComponent<UnityArmatureComponent>().animation.Play("1", -1);
			_tmp.setCharaceterNode(GameObject.Find(characterName).GetComponent<UnityArmatureComponent>());
			_characterList.Add(_tmp);
		}
	}

	/// <summary>
	/// 重新设定角色类型
	/// </summary>
	private void resetCharacterType()
	{
		// Random start from 1 to 4, since the upper bound is excluded. Each step wraps with %7+1,
		// so the seven characters get the values 1 to 7 in rotation; for example, a start of 3
		// gives 3,4,5,6,7,1,2. Every value appears once, so any prompt value from 1 to 7 matches
		// exactly one character.
		int resultType = UnityEngine.Random.Range(1, 5);
		for (var i = 0; i < 7; i++)
		{
			_characterList[i].setType(resultType);
			resultType = ((resultType) % 7) + 1;
		}
	} 

	/// <summary>
	/// 游戏开始
	/// </summary>
	/// <returns></returns>
	private IEnumerator game_start()
	{
		// Plays the opening clip as a one-shot and waits its full length before the shells open.
		AudioSource.PlayClipAtPoint(au_game_begin, new Vector3(0, 0, -10), 1f);
		yield return new WaitForSeconds(au_game_begin.length);
		StartCoroutine(shellShow());
	}

	/// <summary>
	/// 重新开始
	/// </summary>
	/// <returns></returns>
	private IEnumerator resetGuess()
	{
		// Two-second pause between a solved round and the next opening of the shells.
		yield return new WaitForSeconds(2);
		StartCoroutine(shellShow());
	}

	private void initAudio()
	{
		// Every source and clip is replaced here with values from GetObjectParam, so anything
		// assigned to these public fields beforehand is overwritten.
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

		// Some keys differ from the field names; for example, audio_bg reads "tortoise_1_bg".
		audio_bg = this.GetObjectParam<AudioClip>("tortoise_1_bg");
		audio_end = this.GetObjectParam<AudioClip>("tortoise_1_end");
		audio_shell_open = this.GetObjectParam<AudioClip>("shell_open");
		tortoise_1_click_right = this.GetObjectParam<AudioClip>("tortoise_1_click_right");
		tortoise_1_click_wrong = this.GetObjectParam<AudioClip>("tortoise_1_click_wrong");
		circle_show = this.GetObjectParam<AudioClip>("circle_show");
		carve_magic = this.GetObjectParam<AudioClip>("carve_magic");
	}

	private void initCircle()
	{
		// Loads seven circles and seven finished characters in matching order and scales both to
		// zero, so they start hidden; showCircle later scales them up by index.
		for (var i = 1; i < 8; i++)
		{
			var circle_name = "tortoise_1_circle_" + i;
			_circle_List.Add(GameObject.Find(circle_name).GetComponent<UnityArmatureComponent>());
			GameObject.Find(circle_name).transform.localScale = Vector3.zero;

			var circle_character_name = "tortoise_1_character_finished_" + i;
			_circle_1_List.Add(GameObject.Find(circle_character_name).GetComponent<UnityArmatureComponent>());
			// Each finished character reports its completed animations to
			// CharacterAnimationEventHandler.
			GameObject.Find(circle_character_name)
				.GetComponent<UnityArmatureComponent>()
				.AddEventListener(EventObject.COMPLETE, CharacterAnimationEventHandler);
			GameObject.Find(circle_character_name).transform.localScale = Vector3.zero;

		}
	}

	/// <summary>
	/// When a finished character's right-show animation completes, switches that same armature to
	/// the matching normal animation. Other completions are ignored.
	/// </summary>
	private void CharacterAnimationEventHandler(string type, EventObject eventObject)
	{
		switch (type)
		{
			case EventObject.COMPLETE:
				if (eventObject.animationState.name == tortoise_CharacterMode.ZI_AMATION_RIGHT_SHOW)
				{
					eventObject.armature.animation.Play(tortoise_CharacterMode.ZI_AMATION_NORMAL, -1);
					return;
				}
				if (eventObject.animationState.name == tortoise_CharacterMode.ZHI_AMATION_RIGHT_SHOW)
				{
					eventObject.armature.animation.Play(tortoise_CharacterMode.ZHI_AMATION_NORMAL, -1);
					return;
				}
				if (eventObject.animationState.name == tortoise_CharacterMode.SI_AMATION_RIGHT_SHOW)
				{
					eventObject.armature.animation.Play(tortoise_CharacterMode.SI_AMATION_NORMAL, -1);
					return;
				}
				if (eventObject.animationState.name == tortoise_CharacterMode.SHI_AMATION_RIGHT_SHOW)
				{
					eventObject.armature.animation.Play(tortoise_CharacterMode.SHI_AMATION_NORMAL, -1);
					return;
				}
				if (eventObject.animationState.name == tortoise_CharacterMode.CI_AMATION_RIGHT_SHOW)
				{
					eventObject.armature.animation.Play(tortoise_CharacterMode.CI_AMATION_NORMAL, -1);
					return;
				}
				if (eventObject.animationState.name == tortoise_CharacterMode.CHI_AMATION_RIGHT_SHOW)
				{
					eventObject.armature.animation.Play(tortoise_CharacterMode.CHI_AMATION_NORMAL, -1);
					return;
				}
				if (eventObject.animationState.name == tortoise_CharacterMode.RI_AMATION_RIGHT_SHOW)
				{
					eventObject.armature.animation.Play(tortoise_CharacterMode.RI_AMATION_NORMAL, -1);
					return;
				}
				break;
		}
	}

	private void hideCharacter()
	{
		for (var i = 0; i < _characterList.Count; i++)
		{
			_characterList[i].hideCharacterLayer();
		}
	}

	/// <summary>
	/// Reveals all characters, then starts the prompt for this round.
	/// </summary>
	private void showCharacter()
	{
		for (var i = 0; i < _characterList.Count; i++)
		{
			_characterList[i].showCharacterLayer();
		}

		StartCoroutine(showAudio());
	}

	private IEnumerator showAudio()
	{
		// Types are assigned a second time here, after shellShow opened the shells, so this second
		// rotation is the layout the tap is checked against.
		resetCharacterType();
		// Input opens as the prompt starts, so a tap during the clip is accepted.
		touchEnable = true;
		// Post-increment: uses the current counter and advances it for the next round. For
		// example, a counter of 6 gives 6%7+1 = 7 now and 7%7+1 = 1 next round.
		var audio_choose = audio_choosed++;
		switch (audio_choose % 7 + 1)
		{
			case tortoise_CharacterMode.AU_SHI:
				character_choose = tortoise_CharacterMode.AU_SHI;
				PlayCustomAudio(au_shi, false);
				yield return new WaitForSeconds(au_shi.length);
				break;
			case tortoise_CharacterMode.AU_SI:
				character_choose = tortoise_CharacterMode.AU_SI;
				PlayCustomAudio(au_si, false);
				yield return new WaitForSeconds(au_si.length);
				break;
			case tortoise_CharacterMode.AU_ZI:
				character_choose = tortoise_CharacterMode.AU_ZI;
				PlayCustomAudio(au_zi, false);
				yield return new WaitForSeconds(au_zi.length);
				break;
			case tortoise_CharacterMode.AU_ZHI:
				character_choose = tortoise_CharacterMode.AU_ZHI;
				PlayCustomAudio(au_zhi, false);
				yield return new WaitForSeconds(au_zhi.length);
				break;
			case tortoise_CharacterMode.AU_CI:
				character_choose = tortoise_CharacterMode.AU_CI;
				PlayCustomAudio(au_ci, false);
				yield return new WaitForSeconds(au_ci.length);
				break;
			case tortoise_CharacterMode.AU_CHI:
				character_choose = tortoise_CharacterMode.AU_CHI;
				PlayCustomAudio(au_chi, false);
				yield return new WaitForSeconds(au_chi.length);
				break;
			case tortoise_CharacterMode.AU_RI:
				character_choose = tortoise_CharacterMode.AU_RI;
				PlayCustomAudio(au_ri, false);
				yield return new WaitForSeconds(au_ri.length);
				break;

		}
		yield return null;
	}

	/// <summary>
	/// After a wrong pick, reopens input and replays the prompt already stored in character_choose,
	/// without drawing a new one.
	/// </summary>
	private IEnumerator reShowAudio()
	{
		touchEnable = true;
		switch (character_choose)
		{
			case tortoise_CharacterMode.AU_SHI:
				character_choose = tortoise_CharacterMode.AU_SHI;
				PlayCustomAudio(au_shi, false);
				yield return new WaitForSeconds(au_shi.length);
				break;
			case tortoise_CharacterMode.AU_SI:
				character_choose = tortoise_CharacterMode.AU_SI;
				PlayCustomAudio(au_si, false);
				yield return new WaitForSeconds(au_si.length);
				break;
			case tortoise_CharacterMode.AU_ZI:
				character_choose = tortoise_CharacterMode.AU_ZI;
				PlayCustomAudio(au_zi, false);
				yield return new WaitForSeconds(au_zi.length);
				break;
			case tortoise_CharacterMode.AU_ZHI:
				character_choose = tortoise_CharacterMode.AU_ZHI;
				PlayCustomAudio(au_zhi, false);
				yield return new WaitForSeconds(au_zhi.length);
				break;
			case tortoise_CharacterMode.AU_CI:
				character_choose = tortoise_CharacterMode.AU_CI;
				PlayCustomAudio(au_ci, false);
				yield return new WaitForSeconds(au_ci.length);
				break;
			case tortoise_CharacterMode.AU_CHI:
				character_choose = tortoise_CharacterMode.AU_CHI;
				PlayCustomAudio(au_chi, false);
				yield return new WaitForSeconds(au_chi.length);
				break;
			case tortoise_CharacterMode.AU_RI:
				character_choose = tortoise_CharacterMode.AU_RI;
				PlayCustomAudio(au_ri, false);
				yield return new WaitForSeconds(au_ri.length);
				break;
		}
		yield return null;
	}

	/// <summary>
	/// 展示右边的角色
	/// </summary>
	private void showCharacterAction()
	{
		// Plays the right-show animation for the prompted type on the finished character at
		// finished_index; CharacterAnimationEventHandler later moves it to the normal animation.
		switch (character_choose)
		{
			case tortoise_CharacterMode.AU_SHI:
				_circle_1_List[finished_index].animation.Play(tortoise_CharacterMode.SHI_AMATION_RIGHT_SHOW, -1);

				break;
			case tortoise_CharacterMode.AU_SI:
				_circle_1_List[finished_index].animation.Play(tortoise_CharacterMode.SI_AMATION_RIGHT_SHOW, -1);
				break;
			case tortoise_CharacterMode.AU_ZI:
				_circle_1_List[finished_index].animation.Play(tortoise_CharacterMode.ZI_AMATION_RIGHT_SHOW, -1);
				break;
			case tortoise_CharacterMode.AU_ZHI:
				_circle_1_List[finished_index].animation.Play(tortoise_CharacterMode.ZHI_AMATION_RIGHT_SHOW, -1);
				break;
			case tortoise_CharacterMode.AU_CI:
				_circle_1_List[finished_index].animation.Play(tortoise_CharacterMode.CI_AMATION_RIGHT_SHOW, -1);
				break;
			case tortoise_CharacterMode.AU_CHI:
				_circle_1_List[finished_index].animation.Play(tortoise_CharacterMode.CHI_AMATION_RIGHT_SHOW, -1);
				break;
			case tortoise_CharacterMode.AU_RI:
				_circle_1_List[finished_index].animation.Play(tortoise_CharacterMode.RI_AMATION_RIGHT_SHOW, -1);
				break;
		}
	}

	/// <summary>
	/// 打开龟壳
	/// </summary>
	private void openShells()
	{
		// One shell-open effect plays for all seven shells.
		AudioSource.PlayClipAtPoint(audio_shell_open, new Vector3(0, 0, -10), 1f);
		for (var i = 0; i < _characterList.Count; i++)
		{
			_characterList[i].shellOpen();
		}
	}

	/// <summary>
	/// 关闭龟壳
	/// </summary>
	private void closeShells()
	{
		for (var i = 0; i < _characterList.Count; i++)
		{
			_characterList[i].shellClose();
		}
	}

	/// <summary>
	/// 隐藏龟壳
	/// </summary>
	private void hideShells()
	{
		for (var i = 0; i < _characterList.Count; i++)
		{
			_characterList[i].hideShell();
		}
	}

	/// <summary>
	/// 展示烏龜
	/// </summary>
	/// <returns></returns>
	private IEnumerator shellShow()
	{
		// Assigns types, opens the shells, waits half a second, then reveals the characters and
		// starts the prompt.
		resetCharacterType();
		openShells();
		yield return new WaitForSeconds(0.5f);
		showCharacter();
	}

	/// <summary>
	/// 选择正确
	/// </summary>
	/// <param name="_character">Chosen character</param>
	/// <returns></returns>
	private IEnumerator chooseRight(tortoise_CharacterMode _character)
	{
		// Hands the character the position of this round's circle. touchEnable stays false, and
		// the round moves on only when "showCircle" is received.
		AudioSource.PlayClipAtPoint(tortoise_1_click_right, new Vector3(0, 0, -10), 1f);
		_character.right(_circle_List[finished_index].transform.position);

		// Picks one of five praise clips, 1 to 5, to play on the shared voice source.
		var rightAudio = UnityEngine.Random.Range(1, 6);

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
	}

	/// <summary>
	/// 选择错误
	/// </summary>
	/// <param name="_character">Chosen character</param>
	/// <returns></returns>
	private IEnumerator chooseWrong(tortoise_CharacterMode _character)
	{
		// The wrong-click effect is a one-shot, so it overlaps the spoken line chosen below.
		AudioSource.PlayClipAtPoint(tortoise_1_click_wrong, new Vector3(0, 0, -10), 1f);
		// The int overload excludes 7, so this draws from 1 to 6.
		var wrongAudio = UnityEngine.Random.Range(1, 7);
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
		// Input and the same prompt come back only after the wrong line has finished.
		StartCoroutine(reShowAudio());
	}

	private void Update()
	{
		// Taps are read only while touchEnable is set. The ray is expected to hit objects named
		// character_1..7, which map to list indices 0..6.
		if (touchEnable && Input.GetMouseButtonDown(0))
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit hit;

			if (Physics.Raycast(ray, out hit))
			{
				Debug.Log("name is " + hit.collider.gameObject.name);
				if (hit.collider.gameObject.name == "character_1")
				{
					// Right pick: closes input and runs chooseRight; the character is not hidden.
					if (_characterList[0].getType() == character_choose)
					{
						touchEnable = false;
						StartCoroutine(chooseRight(_characterList[0]));
					}
					else if (!_characterList[0].isHide())
					{
						// Wrong pick on a visible character: closes input, plays the wrong
						// feedback and hides the character so it cannot be chosen again. A tap on
						// an already hidden wrong character is ignored, and input stays open.
						touchEnable = false;
						StartCoroutine(chooseWrong(_characterList[0]));
						_characterList[0].hide();
					}
				}
				else if (hit.collider.gameObject.name == "character_2")
				{
					// The same rule applies to each remaining character, by its index.
					if (_characterList[1].getType() == character_choose)
					{
						touchEnable = false;
						StartCoroutine(chooseRight(_characterList[1]));
					}
					else if (!_characterList[1].isHide())
					{
						touchEnable = false;
						_characterList[1].hide();
						StartCoroutine(chooseWrong(_characterList[1]));
					}
				}
				else if (hit.collider.gameObject.name == "character_3")
				{
					if (_characterList[2].getType() == character_choose)
					{
						touchEnable = false;
						StartCoroutine(chooseRight(_characterList[2]));
					}
					else if (!_characterList[2].isHide())
					{
						touchEnable = false;
						StartCoroutine(chooseWrong(_characterList[2]));
						_characterList[2].hide();
					}
				}
				else if (hit.collider.gameObject.name == "character_4")
				{
					if (_characterList[3].getType() == character_choose)
					{
						touchEnable = false;
						StartCoroutine(chooseRight(_characterList[3]));
					}
					else if (!_characterList[3].isHide())
					{
						touchEnable = false;
						StartCoroutine(chooseWrong(_characterList[3]));
						_characterList[3].hide();
					}
				}
				else if (hit.collider.gameObject.name == "character_5")
				{
					if (_characterList[4].getType() == character_choose)
					{
						touchEnable = false;
						StartCoroutine(chooseRight(_characterList[4]));
					}
					else if (!_characterList[4].isHide())
					{
						touchEnable = false;
						StartCoroutine(chooseWrong(_characterList[4]));
						_characterList[4].hide();
					}
				}
				else if (hit.collider.gameObject.name == "character_6")
				{
					if (_characterList[5].getType() == character_choose)
					{
						touchEnable = false;
						StartCoroutine(chooseRight(_characterList[5]));
					}
					else if (!_characterList[5].isHide())
					{
						touchEnable = false;
						StartCoroutine(chooseWrong(_characterList[5]));
						_characterList[5].hide();
					}
				}
				else if (hit.collider.gameObject.name == "character_7")
				{
					if (_characterList[6].getType() == character_choose)
					{
						touchEnable = false;
						StartCoroutine(chooseRight(_characterList[6]));
					}
					else if (!_characterList[6].isHide())
					{
						touchEnable = false;
						StartCoroutine(chooseWrong(_characterList[6]));
						_characterList[6].hide();
					}
				}
			}
		}
	}

	/// <summary>
	/// All spoken lines share this source, so starting one cuts off whatever it was playing.
	/// </summary>
	private void PlayCustomAudio(AudioClip clip, bool isLoop)
	{
		audioPlayer.clip = clip;
		audioPlayer.Play();
		audioPlayer.loop = isLoop;
	}

	/// <summary>
	/// A separate source, so the background music keeps playing under the spoken lines.
	/// </summary>
	private void PlayCustomBgAudio(AudioClip clip, bool isLoop)
	{
		audioPlayerBg.clip = clip;
		audioPlayerBg.Play();
		audioPlayerBg.loop = isLoop;
	}
}
