/*
 * Runs a tap-the-matching-sound game over eight mushroom-and-letter pairs: a sound clip is played,
 * and the player taps the letter whose Index matches it. A correct mushroom stands, walks to a
 * target point and fills a basket slot; a wrong one hides and regrows before the next prompt.
 * Start builds the PinYinManager entries and registers MoguHandler and ZimuHandler on their
 * armatures, so most of the flow moves forward through DragonBones animation-complete events. The
 * fields currentPinyin, trueTimes, faultPinyins and isTouchEnabled carry state between Update, the
 * coroutines and those handlers. ThirdGameWolf separately steps a wolf and a word armature by
 * animation name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DragonBones;
using UnityEngine;

public class MoguGame : ILMonoBehaviour 
{
		UnityArmatureComponent lanbetro;
		/// <summary>
		/// One entry per scene node mg1..mg8, in that order; Update searches it to map a hit
		/// collider back to its entry.
		/// </summary>
		List<PinYinManager> pinyins;
		List<Texture2D> mgSprite;
		/// <summary>
		/// Basket slot renderers; SetSprite fills and removes the front one each time, so after k
		/// correct answers the first k slots are filled.
		/// </summary>
		List<SpriteRenderer> mgRenderer;
		/// <summary>
		/// Entries answered wrongly and not yet restored; ReshowMg regrows them and ReshowZm
		/// removes each one once its grow animation completes.
		/// </summary>
		List<PinYinManager> faultPinyins;
		AudioSource audioPlayer;

		Texture2D mg1;
		Texture2D mg2;
		Texture2D mg3;
		Texture2D mg4;
		Texture2D mg5;
		Texture2D mg6;
		Texture2D mg7;
		Texture2D mg8;

		/// <summary>
		/// A permutation of 1..8 that gives each mushroom its Index.
		/// </summary>
		int[] randomIndex_list;

		/// <summary>
		/// A second, independent permutation of 1..8 that sets the order of prompts; because both
		/// lists hold 1..8 once each, every prompt matches exactly one mushroom.
		/// </summary>
		int[] audioRandom_list;

		/// <summary>
		/// Count of correct answers so far, and the position of the current prompt in
		/// audioRandom_list; only ResetGame increments it.
		/// </summary>
		int trueTimes;

		/// <summary>
		/// Gates Update's tap handling; cleared on each accepted tap and set again only after the
		/// next prompt has been played.
		/// </summary>
		bool isTouchEnabled;

		/// <summary>
		/// True while the chosen mushroom is travelling; Update then calls ActionPlay every frame.
		/// </summary>
		bool isStartAction;

		/// <summary>
		/// The entry tapped most recently; both animation handlers act on it.
		/// </summary>
		PinYinManager currentPinyin;

		Vector3 actionOrderPos;
		Vector3 startPos;

		/// <summary>
		/// Seconds elapsed in the current move, reset to zero when the move ends.
		/// </summary>
		float lerpT;

		//速度
		float velocity;
		/// <summary>
		/// Duration of the current move, from distance divided by velocity in MoguHandler.
		/// </summary>
		float actionTime;
		//发音的音频片段
		public AudioClip audio_lv;
		public AudioClip audio_lu;
		public AudioClip audio_nv;
		public AudioClip audio_ni;
		public AudioClip audio_tu;
		public AudioClip audio_ti;
		public AudioClip audio_di;
		public AudioClip audio_da;
		/// <summary>
		/// Indexed by prompt value minus one, so a value of 1 plays audio_lv and a value of 8 plays
		/// audio_da.
		/// </summary>
		AudioClip[] word_audioes;
		//TXb说的话的音频片段
		public AudioClip lanbetro_start;
		public AudioClip lanbetro_end;
		//随机的触摸正确时所要发出的音频
		AudioClip[] touch_right_audioes;

		public AudioClip touch_right1;
		public AudioClip touch_right2;
		public AudioClip touch_right3;
		public AudioClip touch_right4;
		public AudioClip touch_right5;
		//随机的触摸错误时所要发出的音频
		AudioClip[] touch_fault_audioes;

		public AudioClip touchFault1;
		public AudioClip touchFault2;
		public AudioClip touchFault3;
		public AudioClip touchFault4;
		public AudioClip touchFault5;
		public AudioClip touchFault6;
		//蘑菇使用的音频播放器
		AudioSource moguAudio;
		//蘑菇移动、显示的音频片段
		public AudioClip moguShow;
		public AudioClip moguInto;
		//文字使用的音频播放器
		AudioSource wordAudio;
		//文字出现、文字触摸正确（错误）的音频片段
		public AudioClip wordShow;
		public AudioClip wordFault;
		public AudioClip wordRight;
		GameObject _gameOver;
		//游戏初始化场景方法
		void Start ()
		{
				// Looked up while still active, because GameObject.Find does not return inactive
				// objects; it stays hidden until ResetGame's final branch.
				_gameOver = GameObject.Find ("GameOver_new_1");
				_gameOver.SetActive (false);
				lanbetro = GameObject.Find ("lanbetro").GetComponent<UnityArmatureComponent> ();
				audioPlayer = transform.Find ("audioPlayer").GetComponent<AudioSource> ();

				pinyins = new List<PinYinManager> ();
				// Both orders are drawn before FindAllPinYin, which reads randomIndex_list.
				randomIndex_list = RandomList ();
				audioRandom_list = RandomList ();
				FindAllPinYin ();

				mgRenderer = new List<SpriteRenderer> ();
				GetAllSpriteRender ();

				mgSprite = new List<Texture2D> ();
				GetAllSprite ();

				faultPinyins = new List<PinYinManager> ();

				// The world point every correctly chosen mushroom walks to.
				actionOrderPos = GameObject.Find ("lan").transform.Find ("lanUp").position;
				//音频片段资源
				audio_lv = GetObjectParam<AudioClip> ("audio_lv");
				audio_lu = GetObjectParam<AudioClip> ("audio_lu");
				audio_nv = GetObjectParam<AudioClip> ("audio_nv");
				audio_ni = GetObjectParam<AudioClip> ("audio_ni");
				audio_tu = GetObjectParam<AudioClip> ("audio_tu");
				audio_ti = GetObjectParam<AudioClip> ("audio_ti");
				audio_di = GetObjectParam<AudioClip> ("audio_di");
				audio_da = GetObjectParam<AudioClip> ("audio_da");
				word_audioes = new AudioClip[] { audio_lv,
						audio_lu, audio_nv,
						audio_ni, audio_tu,
						audio_ti, audio_di, audio_da };
				lanbetro_start = GetObjectParam<AudioClip> ("lanbetro_start");
				lanbetro_end = GetObjectParam<AudioClip> ("lanbetro_end");
				touch_right1 = GetObjectParam<AudioClip> ("touch_right1");
				touch_right2 = GetObjectParam<AudioClip> ("touch_right2");
				touch_right3 = GetObjectParam<AudioClip> ("touch_right3");
				touch_right4 = GetObjectParam<AudioClip> ("touch_right4");
				touch_right5 = GetObjectParam<AudioClip> ("touch_right5");
				touch_right_audioes = new AudioClip[] { touch_right1,
						touch_right2, touch_right3,
						touch_right4, touch_right5 };
				touchFault1 = GetObjectParam<AudioClip> ("touch_fault1");
				touchFault2 = GetObjectParam<AudioClip> ("touch_fault2");
				touchFault3 = GetObjectParam<AudioClip> ("touch_fault3");
				touchFault4 = GetObjectParam<AudioClip> ("touch_fault4");
				touchFault5 = GetObjectParam<AudioClip> ("touch_fault5");
				touchFault6 = GetObjectParam<AudioClip> ("touch_fault6");
				touch_fault_audioes = new AudioClip[] { touchFault1,
						touchFault2, touchFault3,
						touchFault4, touchFault5, touchFault6 };

				moguAudio = transform.Find ("mogu_audio").GetComponent<AudioSource> ();
				moguShow = GetObjectParam<AudioClip> ("moguShow");
				moguInto = GetObjectParam<AudioClip> ("moguInto");

				wordAudio = transform.Find ("word_audio").GetComponent<AudioSource> ();
				wordFault = GetObjectParam<AudioClip> ("WordFault");
				wordRight = GetObjectParam<AudioClip> ("WordRight");
				wordShow = GetObjectParam<AudioClip> ("WordShow");

				isTouchEnabled = false;

				trueTimes = 0;

				lerpT = 0f;

				// Movement speed in world units per second, used to turn distance into actionTime.
				velocity = 5f;

				// The intro coroutine enables touch when it ends, so taps before that are ignored.
				StartCoroutine (InitGameShow ());
		}

		void Update ()
		{
				//触摸事件响应
				if (Input.GetMouseButtonDown (0) && isTouchEnabled) {
						// Needs 3D colliders on the letter objects, since Physics.Raycast ignores
						// 2D colliders.
						Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);
						RaycastHit hit;
						if (Physics.Raycast (ray, out hit)) {
								for (int i = 0; i<pinyins.Count; i++) {
										// Only the letter armature (index 1) counts as a target; a
										// hit on anything else leaves touch enabled. The tap is
										// correct when the entry's Index equals the current prompt
										// value.
										if (hit.collider.gameObject == pinyins [i].TargetAnimationes [1].gameObject) {
												//触摸事件响应完毕，取消触摸
												isTouchEnabled = false;
												//记录下当前拼音
												currentPinyin = pinyins [i];
												//触摸正确
												if (audioRandom_list [trueTimes] == pinyins [i].Index) {
														// Touch stays disabled through the whole correct
														// sequence; ResetGame re-enables it after the
														// mushroom arrives.
														StartCoroutine (TouchTrue (currentPinyin));
												} else {
														//记录下错误拼音
														faultPinyins.Add (currentPinyin);
														// The wrong entry is recorded first, so ReshowMg can
														// bring it back after the next correct answer.
														StartCoroutine (TouchFalse (currentPinyin));
												}
												// At most one entry is handled per tap.
												break;
										}
								}
						}
				}
				//蘑菇的移动 
				if (isStartAction) {
						ActionPlay (actionTime);
				}
		}
		//初始化游戏演示（txb说话，文字显示，播放语音）
		IEnumerator InitGameShow ()
		{
				//Txb站立
				lanbetro.animation.Play ("1");
				yield return new WaitForSeconds (1f);
				PlayCustomAudio (audioPlayer, lanbetro_start);
				//Txb开始指导
				lanbetro.animation.Play ("3");
				// Waits for the clip's length, so the talking animation lasts as long as the
				// speech.
				yield return new WaitForSeconds (lanbetro_start.length);
				lanbetro.animation.Play ("1");
				//文字显示音频播放
				PlayCustomAudio (wordAudio, wordShow);
				//遍历在所有蘑菇的位置显示同一个文字
				foreach (PinYinManager pm in pinyins) {
						// Shows the letter animation on every mushroom at once, using each entry's
						// own Index.
						pm.Second_ShowZimu ();

				}
				yield return new WaitForSeconds (0.5f);
				print (audioRandom_list [trueTimes]);
				// The first prompt: if audioRandom_list[0] is 3, word_audioes[2] (audio_nv) plays.
				PlayCustomAudio (audioPlayer, word_audioes [audioRandom_list [trueTimes] - 1]);
				yield return new WaitForSeconds (0.5f);
				isTouchEnabled = true;
		}

		//触摸正确的情况下
		IEnumerator TouchTrue (PinYinManager pinyin)
		{
				// The second argument limits this animation to one play.
				lanbetro.animation.Play ("4", 1);

				UnityArmatureComponent mogu = pinyin.TargetAnimationes [0];
				// Moves from a variant's base name to its stand name, for example "6" to "9";
				// MoguHandler starts the walk when that stand animation completes.
				string nextMGName = (Int32.Parse (mogu.animation.lastAnimationName) + 3).ToString ();
				mogu.animation.Play (nextMGName);

				UnityArmatureComponent zimu = pinyin.TargetAnimationes [1];
				// Assumes the letter sits in its idle name Index*4-3; adding 1 gives the
				// right-answer name, which ZimuHandler hides when it completes.
				string nextZMName = (Int32.Parse (zimu.animation.lastAnimationName) + 1).ToString ();
				zimu.animation.Play (nextZMName);
				PlayCustomAudio (wordAudio, wordRight);
				AudioClip ac = PlayTouchAudio (true);
				// Returns the random praise clip so the wait matches its length.
				yield return new WaitForSeconds (ac.length);
				lanbetro.animation.Play ("1");
		}
		//触摸错误的情况下
		IEnumerator TouchFalse (PinYinManager pinyin)
		{
				lanbetro.animation.Play ("5");

				UnityArmatureComponent mogu = pinyin.TargetAnimationes [0];
				// Moves from the base name to the disappear name, for example "6" to "7";
				// MoguHandler then shrinks the mushroom to zero.
				string nextMGName = (Int32.Parse (mogu.animation.lastAnimationName) + 1).ToString ();
				mogu.animation.Play (nextMGName);

				UnityArmatureComponent zimu = pinyin.TargetAnimationes [1];
				// Adding 2 to the idle letter name gives the wrong-answer name Index*4-1, also
				// hidden on completion.
				string nextZMName = (Int32.Parse (zimu.animation.lastAnimationName) + 2).ToString ();
				zimu.animation.Play (nextZMName);
				PlayCustomAudio (wordAudio, wordFault);
				AudioClip ac = PlayTouchAudio (false);
				yield return new WaitForSeconds (ac.length);
				lanbetro.animation.Play ("1");

				print (audioRandom_list [trueTimes]);
				//重新发音并修改触摸为可用
				PlayCustomAudio (audioPlayer, word_audioes [audioRandom_list [trueTimes] - 1]);
				yield return new WaitForSeconds (0.5f);
				isTouchEnabled = true;
		}

		//监控蘑菇的动画信息,并作出相应处理
		void MoguHandler (string type, EventObject eventObject)
		{
				if (type == EventObject.COMPLETE) {
						// Mushroom names come in blocks of five per variant, starting at 1, 6, 11
						// and so on up to 36; the offset inside the block picks the branch below.
						string animationName = eventObject.animationState.name;
						//消失状态播放完毕
						if (animationName == "2" || animationName == "7" || animationName == "12" || animationName == "17" || animationName == "22" || animationName == "27" || animationName == "32" || animationName == "37") {
								// Disappear (base+1) finished; the mushroom is the one TouchFalse
								// just hid, so currentPinyin identifies it.
								currentPinyin.TargetAnimationes [0].transform.localScale = Vector3.zero;

						//变大状态播放完毕
						} else if (animationName == "3" || animationName == "8" || animationName == "13" || animationName == "18" || animationName == "23" || animationName == "28" || animationName == "33" || animationName == "38") {
								// Grow (base+2) finished; it returns to the base name, for example
								// "8" to "6", and the letter is shown again.
								string nextAName = (Int32.Parse (animationName) - 2).ToString ();
								eventObject.armature.animation.Play (nextAName);
								//重复说单词
								ReshowZm (eventObject);
						//站立状态播放完毕
						} else if (animationName == "4" || animationName == "9" || animationName == "14" || animationName == "19" || animationName == "24" || animationName == "29" || animationName == "34" || animationName == "39") {
								// Stand (base+3) finished; the walk name base+4 plays, for example
								// "9" to "10", which ActionHandler later turns into a texture
								// index.
								string nextAName = (Int32.Parse (animationName) + 1).ToString ();
								eventObject.armature.animation.Play (nextAName);

								//设置当前蘑菇的起始位置
								startPos = currentPinyin.TargetAnimationes [0].transform.position;
								//判断怎样计算时间（根据距离和速度）
								float disWidth = Mathf.Sqrt ((actionOrderPos.x - startPos.x) * (actionOrderPos.x - startPos.x) + (actionOrderPos.y - startPos.y) * (actionOrderPos.y - startPos.y));
								actionTime = disWidth / velocity;
								// Raised so the walking mushroom draws above its neighbours.
								currentPinyin.TargetAnimationes [0].GetComponent<UnityArmatureComponent> ().sortingOrder++;
								isStartAction = true;
						}
				}
		}
		//监控文字动画的信息，并播放相应的动画
		void ZimuHandler (string type, EventObject eventObject)
		{
				if (type == EventObject.COMPLETE) {
						// Letter names come in blocks of four per Index: Index*4-3 idle, -2 right,
						// -1 wrong, Index*4 show.
						string animationName = eventObject.animationState.name;
						if (animationName == "2" || animationName == "6" || animationName == "10" || animationName == "14" || animationName == "18" || animationName == "22" || animationName == "26" || animationName == "30") {
								// Right-answer finished; the letter is hidden by zero scale until
								// Second_ShowZimu restores it.
								currentPinyin.TargetAnimationes [1].transform.localScale = Vector3.zero;
						} else if (animationName == "3" || animationName == "7" || animationName == "11" || animationName == "15" || animationName == "19" || animationName == "23" || animationName == "27" || animationName == "31") {
								currentPinyin.TargetAnimationes [1].transform.localScale = Vector3.zero;

						} else if (animationName == "4" || animationName == "8" || animationName == "12" || animationName == "16" || animationName == "20" || animationName == "24" || animationName == "28" || animationName == "32") {
								// Show finished; it drops to the idle name of the same block, for
								// example "12" to "9".
								string nextAName = (Int32.Parse (animationName) - 3).ToString ();
								eventObject.armature.animation.Play (nextAName);
						}
				}
		}
		//随机数对象
		int[] RandomList ()
		{
				int[] _list = new int[]{ 1, 2, 3, 4, 5, 6, 7, 8 };
				//乱序数组
				for (int i=0; i< _list.Length; i++) {
						// Each position is swapped with a random one; swaps only reorder, so the
						// result always holds 1..8 exactly once each.
						int randomIndex = UnityEngine.Random.Range (0, 8);
						int temp = _list [randomIndex];
						int temp1 = _list [i];
						_list [i] = temp;
						_list [randomIndex] = temp1;
				}
				return _list;
		}
		//获取本游戏所需要的初始化对象
		void FindAllPinYin ()
		{
				GameObject moguRoot = GameObject.Find ("moguAni");
				//遍历生成拼音类
				for (int i=0; i<8; i++) {
						string _name = "mg" + (i + 1);
						GameObject moguObj = moguRoot.transform.Find (_name).gameObject;
						// Index comes from the shuffled list; the Second mode makes InitShow fill
						// TargetAnimationes with the mg and zm armatures.
						PinYinManager pinyinObj = new PinYinManager (moguObj, randomIndex_list [i], GameTimes.Second); 
						pinyinObj.InitShow ();
						// Handlers go on every entry but act through the shared currentPinyin,
						// which is safe only because touch is gated to one answer at a time.
						pinyinObj.TargetAnimationes [0].AddEventListener (EventObject.COMPLETE, MoguHandler);
						pinyinObj.TargetAnimationes [1].AddEventListener (EventObject.COMPLETE, ZimuHandler);
						pinyins.Add (pinyinObj);

				}
		}
		void GetAllSpriteRender ()
		{
				GameObject mogus = GameObject.Find ("lan");
				GameObject mgs = mogus.transform.Find ("mogu").gameObject;
				for (int i=0; i<8; i++) {
						// Slots mogu1..mogu8 are added in name order, which is the order SetSprite
						// fills them.
						string _name = "mogu" + (i + 1);
						GameObject mgObj = mgs.transform.Find (_name).gameObject;
						SpriteRenderer render = mgObj.GetComponent<SpriteRenderer> ();
						mgRenderer.Add (render);
				}
		}

		void GetAllSprite ()
		{
				mg1 = GetObjectParam<Texture2D> ("mg1");
				mg2 = GetObjectParam<Texture2D> ("mg2");
				mg3 = GetObjectParam<Texture2D> ("mg3");
				mg4 = GetObjectParam<Texture2D> ("mg4");
				mg5 = GetObjectParam<Texture2D> ("mg5");
				mg6 = GetObjectParam<Texture2D> ("mg6");
				mg7 = GetObjectParam<Texture2D> ("mg7");
				mg8 = GetObjectParam<Texture2D> ("mg8");
				// The order mg1..mg8 matches the index ActionHandler derives from the walk name.
				Texture2D[] spritres = new Texture2D[]{ mg1, mg2, mg3, mg4, mg5, mg6, mg7, mg8 };
				mgSprite.AddRange (spritres);
		}

		void SetSprite (int index)
		{
				// Builds a sprite from the whole texture with a centred pivot.
				Sprite spr = Sprite.Create (mgSprite [index], new Rect (0, 0, mgSprite [index].width, mgSprite [index].height), new Vector2 (0.5f, 0.5f));
				mgRenderer [0].sprite = spr;
				mgRenderer.RemoveAt (0);
		}
		//一次触摸事件结束自动执行下一个触摸事件
		IEnumerator ResetGame ()
		{
				yield return new WaitForSeconds (0.5f);
				// Moves to the next prompt; reaching 8 means every mushroom was answered
				// correctly.
				trueTimes++;
				if (trueTimes < 8) {
						//如果有Mogu没有答对则将它们显示出来
						if (ReshowMg ()) {
								yield return new WaitForSeconds (1f);
								print (audioRandom_list [trueTimes]);
								PlayCustomAudio (audioPlayer, word_audioes [audioRandom_list [trueTimes] - 1]);
								yield return new WaitForSeconds (0.5f);
						} else {
								//如果全对了就直接发音。
								yield return new WaitForSeconds (1f);
								print (audioRandom_list [trueTimes]);
								PlayCustomAudio (audioPlayer, word_audioes [audioRandom_list [trueTimes] - 1]);
								yield return new WaitForSeconds (0.5f);
						}
						// Touch comes back only after the new prompt has started.
						isTouchEnabled = true;
						print (audioRandom_list [trueTimes]);
				} else {
						print ("GameOver");
						yield return new WaitForSeconds (1f);
						//播放txb语音
						lanbetro.animation.Play ("3");
						PlayCustomAudio (audioPlayer, lanbetro_end);
						yield return new WaitForSeconds (lanbetro_end.length);
						lanbetro.animation.Play ("1");
						yield return new WaitForSeconds (1f);
						//获得星星
						_gameOver.SetActive (true);

						// Notifies listeners of "finishGames" before the scene change.
						Messenger.Broadcast ("finishGames"); 
						yield return new WaitForSeconds(4f);
						// Set before loading the "Loading" scene.
						CommonData.curGameName = "Main_Scene";
						UnityEngine.SceneManagement.SceneManager.LoadScene ("Loading");
				}
		}
		//重新显示错误的蘑菇
		bool ReshowMg ()
		{
				// With no wrong answers, nothing is regrown and no sound plays.
				if (faultPinyins.Count == 0) {
						return false;
				} else {
						foreach (PinYinManager pm in faultPinyins) {
								// Each wrong mushroom steps from its disappear name to its grow
								// name.
								pm.Second_ShowMogu ();
						}
						PlayCustomAudio (moguAudio, moguShow);
						return true;
				}
		}
		//重新显示Zimu
		void ReshowZm (EventObject eventObject)
		{

				// Finds the entry whose mushroom armature raised the grow-complete event, shows
				// its letter and drops it from the wrong list.
				PlayCustomAudio (wordAudio, wordShow);
				foreach (PinYinManager pm in faultPinyins) {
						if (pm.TargetAnimationes [0].armature == eventObject.armature) {
								pm.Second_ShowZimu ();
								// The loop breaks straight after Remove, because changing a List
								// during foreach would make the next iteration throw.
								faultPinyins.Remove (pm);
								break;
						}
				}
		}

		void ActionHandler ()
		{
				PlayCustomAudio (moguAudio, moguInto);
				// Derived from the walk name: "5" gives 0 and "40" gives 7, which picks texture
				// mg1..mg8.
				int index = Int32.Parse (currentPinyin.TargetAnimationes [0].animation.lastAnimationName) / 5 - 1;
				currentPinyin.TargetAnimationes [0].transform.localScale = Vector3.zero;
				// Puts that texture into the next empty basket slot; the mushroom itself was just
				// hidden.
				SetSprite (index);
				StartCoroutine (ResetGame ());
		}

		void ActionPlay (float time)
		{
				lerpT += Time.deltaTime;
				// Vector3.Lerp clamps the fraction to 0..1, so an overshoot on the final frame
				// lands exactly on the target.
				float lerp = lerpT / time;
				currentPinyin.TargetAnimationes [0].transform.position = Vector3.Lerp (startPos, actionOrderPos, lerp);
				if (lerpT >= actionTime) {
						// Resetting here lets the next move start from zero.
						lerpT = 0f;
						isStartAction = false;
						ActionHandler ();
				}
		}

		AudioClip PlayTouchAudio (bool isTrue)
		{
				AudioClip clip;
				//播放随机选取的正确鼓励语音
				if (isTrue) {
						// The integer Range excludes the maximum, so any of the five clips can be
						// picked.
						int index = UnityEngine.Random.Range (0, touch_right_audioes.Length);
						clip = touch_right_audioes [index];
						
				} else {
						int index = UnityEngine.Random.Range (0, touch_fault_audioes.Length);
						clip = touch_fault_audioes [index];
				}
				PlayCustomAudio (audioPlayer, clip);
				return clip;
		}

		void PlayCustomAudio (AudioSource player, AudioClip clip)
		{
				// Assigning a clip and playing it cuts off whatever this source was playing; three
				// separate sources let mushroom, letter and voice sounds overlap.
				player.clip = clip;
				player.loop = false;
				player.Play ();
		}
}
//拼音类
public class PinYinManager
{
		//拼音的序号,随机发音的启发
		int m_index;
		//当前状态
		GameTimes m_times;
		//两种状态
		//第一次状态拼音包含 mzm
		//第二次状态拼音包含 mgzm
		GameObject m_PYTarget;
		/// <summary>
		/// Index 0 holds the mushroom armature (mz or mg) and index 1 the letter armature (zm);
		/// callers rely on this order. It stays empty in the Third mode.
		/// </summary>
		List<UnityArmatureComponent> targetAnimationes = new List<UnityArmatureComponent> ();

		public PinYinManager ()
		{
		}

		/// <summary>
		/// Only stores values; InitShow must run before TargetAnimationes is used.
		/// </summary>
		public PinYinManager (GameObject pyTarget, int index, GameTimes times)
		{
				PYTarget = pyTarget;
				Index = index;
				Times = times;
		}

		public int Index {
				get {
						return m_index;
				}
				set {
						m_index = value;
				}
		}

		public GameTimes Times {
				get {
						return m_times;
				}
				set {
						m_times = value;
				}
		}
		//两种状态
		//第一种状态是第一次状态拼音包含 mzm
		//第二种状态是第二次状态拼音包含 mgzm
		public GameObject PYTarget {
				get {
						return m_PYTarget;
				}
				set {
						m_PYTarget = value;
				}
		}

		public List<UnityArmatureComponent> TargetAnimationes {
				get {
						return targetAnimationes;
				}
		}
		//选择的模式
		public void InitShow ()
		{
				switch (Times) {
				case GameTimes.First:
						InitFirstShow ();
						break;
				case GameTimes.Second:
						InitSecondShow ();
						break;
				case GameTimes.Third:
						InitThirdShow ();
						break;
				}
		}
		//第一种模式
		private void InitFirstShow ()
		{
				UnityArmatureComponent mz = PYTarget.transform.Find ("mz").GetComponent<UnityArmatureComponent> ();
				UnityArmatureComponent zm = PYTarget.transform.Find ("zm").GetComponent<UnityArmatureComponent> ();
				targetAnimationes.Add (mz);
				targetAnimationes.Add (zm);
				// Range(1,5) gives 1..4, so the start name is one of "1", "3", "5" or "7".
				int index = UnityEngine.Random.Range (1, 5);
				mz.animation.Play ((index * 2 - 1).ToString ());
		}
		public void First_ShowZiMu ()
		{
				targetAnimationes [1].transform.localScale = Vector3.one;
				// Shows the letter's block: Index 3 plays "12".
				targetAnimationes [1].animation.Play ((Index * 4).ToString ());
		}
		public void First_TouchFalse ()
		{
				targetAnimationes [1].animation.Play ((Index * 4 - 1).ToString ());
		}
		public void First_TouchTrue ()
		{
				targetAnimationes [1].animation.Play ((Index * 4 - 2).ToString ());
		}
		//第二种模式
		private void InitSecondShow ()
		{
				UnityArmatureComponent mg = PYTarget.transform.Find ("mg").GetComponent<UnityArmatureComponent> ();
				UnityArmatureComponent zm = PYTarget.transform.Find ("zm").GetComponent<UnityArmatureComponent> ();
				UnityArmatureComponent cao = PYTarget.transform.Find ("cao").GetComponent<UnityArmatureComponent> ();
				targetAnimationes.Add (mg);
				targetAnimationes.Add (zm);
				int caoIndex = UnityEngine.Random.Range (0, 2);
				// Picks one of two grass animations at random.
				string caoAName = caoIndex == 0 ? "41" : "42";
				cao.animation.Play (caoAName);
				//触摸之前蘑菇状态应该为消失状态
				int index = UnityEngine.Random.Range (0, 8);
				// Picks a random mushroom variant 0..7, giving base names 1, 6 and so on up to 36,
				// independent of Index; this later selects the basket texture.
				string _index = (1 + index * 5).ToString ();
				mg.animation.Play (_index);
		}

		public void Second_ShowZimu ()
		{
				// Scale is restored because ZimuHandler zeroed it after the last answer.
				targetAnimationes [1].transform.localScale = Vector3.one;
				targetAnimationes [1].animation.Play ((Index * 4).ToString ());
		}

		public void Second_ShowMogu ()
		{
				targetAnimationes [0].transform.localScale = Vector3.one;
				// Steps from the disappear name to the grow name, for example "7" to "8".
				targetAnimationes [0].animation.Play ((Int32.Parse (targetAnimationes [0].animation.lastAnimationName) + 1).ToString ());
		}

		public void InitThirdShow ()
		{
				// Drives the root object's own armature rather than the mz/zm children.
				m_PYTarget.transform.localScale = new Vector3 (0.8f, 0.8f, 1f);
				UnityArmatureComponent lan = m_PYTarget.GetComponent<UnityArmatureComponent> ();
				lan.animation.Play ((m_index * 4).ToString ());
		}
};

/// <summary>
/// Holds one target object with its wolf and word armatures, disabling the target's BoxCollider
/// while a touch outcome plays.
/// </summary>
public class ThirdGameWolf
{
		GameObject m_targetObj;
		GameObject m_wolfObj;
		UnityArmatureComponent m_wolfAni;
		UnityArmatureComponent m_wordAni;

		Vector3 m_effectPos;
		Vector3 m_stoneHumanPos;

		int m_wordIndex;

		int m_stoneHumanOrder;

		bool isTouching;

		public ThirdGameWolf ()
		{

		}

		/// <summary>
		/// Order matters: WordAni must be set before StoneHumanOrder reads m_wordAni, and m_wolfAni
		/// before InitShow plays it.
		/// </summary>
		public ThirdGameWolf (GameObject targetObj, GameObject wolfObj, UnityArmatureComponent wordAni, int wordIndex)
		{
				TargetObj = targetObj;
				WolfObj = wolfObj;
				WordAni = wordAni;
				WordIndex = wordIndex;
				m_wolfAni = WolfObj.GetComponent<UnityArmatureComponent> ();
				// Copies the sorting order of the word armature.
				StoneHumanOrder = m_wordAni.sortingOrder;
				// Requires child nodes named EffectPos and StoneHumanPos under the target.
				EffectPos = TargetObj.transform.Find ("EffectPos").position;
				StoneHumanPos = TargetObj.transform.Find ("StoneHumanPos").position;
				//初始化显示状态
				InitShow ();
		}

		public GameObject TargetObj {
				get {
						return m_targetObj;
				}
				set {
						m_targetObj = value;
				}
		}

		public GameObject WolfObj {
				get {
						return m_wolfObj;
				}
				set {
						m_wolfObj = value;
				}
		}

		public UnityArmatureComponent WordAni {
				get {
						return m_wordAni;
				}
				set {
						m_wordAni = value;
				}
		}

		public int WordIndex {
				get {
						return m_wordIndex;
				}
				set {
						m_wordIndex = value;
				}
		}

		public int StoneHumanOrder {
				get {
						return m_stoneHumanOrder;
				}
				set {
						m_stoneHumanOrder = value;
				}
		}

		public Vector3 EffectPos {
				get {
						return m_effectPos;
				}
				set {
						m_effectPos = value;
				}
		}

		public Vector3 StoneHumanPos {
				get {
						return m_stoneHumanPos;
				}
				set {
						m_stoneHumanPos = value;
				}
		}
		//初始化显示

		public void InitShow ()
		{
				//初始化文字显示
				int _index = 1 + WordIndex * 3;
				// Word names come in blocks of three starting at 1+3w; WordIndex 2 plays "7".
				WordAni.animation.Play (_index.ToString ());
				//初始化wolf显示
				m_wolfAni.animation.Play ("1");
		}
		//触摸正确
		public void TouchTrue ()
		{
				// With the collider off, raycasts no longer hit this target until ShowWord
				// re-enables it.
				TargetObj.GetComponent<BoxCollider> ().enabled = false;
				m_wolfAni.animation.Play ("3");
		}
		//触摸错误
		public void TouchFalse ()
		{
				TargetObj.GetComponent<BoxCollider> ().enabled = false;

				//播放狼变大射击动画
				m_wolfAni.animation.Play ("2");
				//播放文字不能读出动画
				int _index = Int32.Parse (WordAni.animation.lastAnimationName) + 1;
				// TouchFalse, ShowWord and HideWord each advance the word by one name from the
				// last one played, so call order picks the name: for WordIndex 2, InitShow plays
				// "7", TouchFalse "8", ShowWord "9".
				WordAni.animation.Play (_index.ToString ());
		}
		//再次显示文字
		public void ShowWord ()
		{
				// Makes the target tappable again.
				TargetObj.GetComponent<BoxCollider> ().enabled = true;
				//狼站立
				m_wolfAni.animation.Play ("5");
				//文字显示
				int _index = Int32.Parse (WordAni.animation.lastAnimationName) + 1;
				WordAni.animation.Play (_index.ToString ());
		}
		//隐藏文字
		public void HideWord ()
		{
				//文字消失
				int _index = Int32.Parse (WordAni.animation.lastAnimationName) + 1;
				WordAni.animation.Play (_index.ToString ());
		}
}
