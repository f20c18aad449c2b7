/*
 * Runs a listening game. At start it shuffles 24 child objects, split into three groups of eight,
 * hides the first group, then plays an intro and reveals it. Each round, AudioControl plays one of
 * four group sounds (b, p, m, f) from an order tied to the shuffle and raises that group's correct
 * flag. Update raises the flag of the group whose character was clicked and closes that
 * character's gate. Covercation then sums each group's pair of flags: a sum of 2 counts as a
 * correct answer and advances finishNumber, and otherwise the same round is replayed. After eight
 * counted answers, with both characters of every group answered, a closing line plays and a video
 * scene loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Most game state lives in public float fields used as 0/1 flags or small counters, always
/// compared by exact equality against whole numbers.
/// </summary>
public class GameManager2 : ILMonoBehaviour {

	//游戏数值
	public float SceneNumber;
	/// <summary>
	/// Phase of Covercation: 1 plays the intro and switches to 2, and 2 judges a click; any other
	/// value makes Covercation do nothing, so no gate ever opens.
	/// </summary>
	public float SceneStep;
	/// <summary>
	/// Seconds MoveCharacter takes to slide a third-group object down after a correct pick.
	/// </summary>
	public float delayTime;
	/// <summary>
	/// Layout choice 1 to 4, replaced in Start by a roll; it selects both the position shuffle and
	/// the matching sound order in AudioControl.
	/// </summary>
	public float randomNumber;
	/// <summary>
	/// AudioControl receives this as its argument, but its parameter hides the field, so choices
	/// made there never write back here.
	/// </summary>
	public float randomAudio;
	/// <summary>
	/// Count of correct answers: it indexes the sound order aud, picks Lanbetro's animation
	/// variant, and at 8 ends the scene.
	/// </summary>
	public float finishNumber;
	public float welldoneNumber;
	public float mistakeNumber;

	/// <summary>
	/// Set to 1 by AudioControl for the group whose sound is playing; cleared by ReseChect.
	/// </summary>
	public float bcorrectClick;
	public float fcorrectClick;
	public float mcorrectClick;
	public float pcorrectClick;

	/// <summary>
	/// Set to 1 for the group of the character that was clicked, right or wrong, so each group's
	/// pair sums to 2 for a match and 1 for a mismatched pick.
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
	/// Correct answers per group; each group has two clickable characters, so each count can reach
	/// 2, and all four at 2 is the finish test in AudioControl.
	/// </summary>
	public float bClickNumber;
	public float fClickNumber;
	public float mClickNumber;
	public float pClickNumber;

	/// <summary>
	/// Gate for Update: Covercation sets it to 0 while a click is judged, and AudioControl sets it
	/// to 1 half a second after a sound starts.
	/// </summary>
	public float clickControl;

	/// <summary>
	/// Per-character click gates for character9 to character16 (goes[8] to goes[15]), opened by
	/// ResetControl1 and closed on click; after a correct click the gate stays 0, so each character
	/// can be answered correctly once.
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
	/// Marks a character picked wrongly; appearCharacter, which runs only after the next correct
	/// answer, replays its pop-in, reopens its gate and clears this.
	/// </summary>
	public float c8Mistake;
	public float c9Mistake;
	public float c10Mistake;
	public float c11Mistake;
	public float c12Mistake;
	public float c13Mistake;
	public float c14Mistake;
	public float c15Mistake;

	/// <summary>
	/// Set by clicks on character16 so the pending delayed animation uses alternate clips; that
	/// coroutine clears it when it fires.
	/// </summary>
	public float bossControl;
	//游戏物体
	public GameObject lanbetro;
	public GameObject character;
	/// <summary>
	/// Holds character1 to character24 in order: 0-7 are shown after the intro, 8-15 are clicked,
	/// and 16-23 slide down on a correct answer, so goes[i], goes[i+8] and goes[i+16] belong
	/// together.
	/// </summary>
	private GameObject[] goes;
	/// <summary>
	/// Local positions captured by FindAllCharacters before any shuffle; every layout permutes
	/// these saved slots.
	/// </summary>
	private Vector3[] posOld;
	/// <summary>
	/// Sound order for the eight rounds, coded 1 for b, 2 for p, 3 for m and 4 for f.
	/// </summary>
	public int[] aud;

	//游戏音频
	public GameObject Audio_b;
	public GameObject Audio_f;
	public GameObject Audio_m;
	public GameObject Audio_p;
	public AudioClip LanbetroSay_11;
	public AudioClip LanbetroSay_12;
	public AudioClip LanbetroSay_21;
	public AudioClip LanbetroSay_22;
	public AudioClip LanbetroSay_31;
	public AudioClip LanbetroSay_32;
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
	public AudioClip character1;
	public AudioClip character3;
	public AudioClip bf2;
	public AudioClip bf5;
	public AudioClip wshd;

	void Start() {

		// The arrays must exist before FindAllCharacters fills them.
		goes = new GameObject[24];
		posOld = new Vector3[24];
		aud = new int[8];

		// Read through GetFloatParam with 0 as the second argument; randomNumber read here is
		// overwritten by the shuffle roll below.
		SceneNumber = GetFloatParam ("SceneNumber", 0);
		SceneStep = GetFloatParam ("SceneStep", 0);
		delayTime = GetFloatParam ("delayTime", 0);
		randomNumber = GetFloatParam ("randomNumber", 0);
		randomAudio = GetFloatParam ("randomAudio", 0);
		finishNumber = GetFloatParam ("finishNumber", 0);

		// character is the parent searched by FindAllCharacters; lanbetro is the speaking figure
		// animated by Covercation and the feedback coroutines.
		character = GameObject.Find ("character").gameObject;
		lanbetro = GameObject.Find ("lanbetro").gameObject;
		Audio_b = GetObjectParam<GameObject> ("Audio_b");
		Audio_f = GetObjectParam<GameObject> ("Audio_f");
		Audio_m = GetObjectParam<GameObject> ("Audio_m");
		Audio_p = GetObjectParam<GameObject> ("Audio_p");

		welldone1 = GetObjectParam<AudioClip> ("welldone1");
		welldone2 = GetObjectParam<AudioClip> ("welldone2");
		welldone3 = GetObjectParam<AudioClip> ("welldone3");
		welldone4 = GetObjectParam<AudioClip> ("welldone4");
		welldone5 = GetObjectParam<AudioClip> ("welldone5");

		mistake1 = GetObjectParam<AudioClip> ("mistake1");
		mistake2 = GetObjectParam<AudioClip> ("mistake2");
		mistake3 = GetObjectParam<AudioClip> ("mistake3");
		mistake4 = GetObjectParam<AudioClip> ("mistake4");
		mistake5 = GetObjectParam<AudioClip> ("mistake5");
		mistake6 = GetObjectParam<AudioClip> ("mistake6");

		character1 = GetObjectParam<AudioClip> ("character1");
		character3 = GetObjectParam<AudioClip> ("character3");
		bf2 = GetObjectParam<AudioClip> ("bf2");
		bf5 = GetObjectParam<AudioClip> ("bf5");
		wshd = GetObjectParam<AudioClip> ("wshd");
			

		// Must run before the shuffle, which reads posOld.
		FindAllCharacters ();
		// The int overload returns 1 to 4, so exactly one layout branch below applies.
		randomNumber = Random.Range (1, 5);


		// Layout 1 is the identity, leaving every object in its slot.
		if (randomNumber == 1) {
			Vector3[] move = new[] { posOld[0], posOld[1], posOld[2], posOld[3], posOld[4], posOld[5], posOld[6], posOld[7], posOld[8], posOld[9], posOld[10],
				posOld[11], posOld[12], posOld[13], posOld[14], posOld[15], posOld[16], posOld[17], posOld[18], posOld[19], posOld[20], posOld[21], posOld[22], posOld[23] };
			for (int i = 0; i < 24; i++) {
				goes [i].transform.localPosition = move [i];
			}
		} else if (randomNumber == 2) {
			// Each layout applies one permutation of eight slots to all three groups alike, so the
			// three objects sharing slot i move to the same permuted slot of their groups; here
			// slots 0 and 6 swap and 2 and 5 swap, so goes[0] takes posOld[6] and goes[14] takes
			// posOld[8].
			Vector3[] move = new[] { posOld[6], posOld[1], posOld[5], posOld[3], posOld[4], posOld[2], posOld[0], posOld[7], posOld[14], posOld[9], posOld[13], posOld[11],
				posOld[12], posOld[10], posOld[8], posOld[15], posOld[22], posOld[17], posOld[21], posOld[19], posOld[20], posOld[18], posOld[16], posOld[23] };
			for (int i = 0; i < 24; i++) {
				goes [i].transform.localPosition = move [i];
			}
		} else if (randomNumber == 3) {
			// Layout 3 swaps slots 1 and 3 and slots 5 and 6 in each group, for example goes[9]
			// takes posOld[11].
			Vector3[] move = new[] { posOld[0], posOld[3], posOld[2], posOld[1], posOld[4], posOld[6], posOld[5], posOld[7], posOld[8], posOld[11], posOld[10],
				posOld[9], posOld[12],posOld[14], posOld[13], posOld[15], posOld[16], posOld[19], posOld[18], posOld[17], posOld[20], posOld[22], posOld[21], posOld[23] };
			for (int i = 0; i < 24; i++) {
				goes [i].transform.localPosition = move [i];
			}
		} else if (randomNumber == 4) {
			// Layout 4 swaps slots 1 and 5 and slots 4 and 6 in each group, for example goes[13]
			// takes posOld[9].
			Vector3[] move = new[] { posOld[0], posOld[5], posOld[2], posOld[3], posOld[6], posOld[1], posOld[4], posOld[7], posOld[8], posOld[13], posOld[10],
				posOld[11], posOld[14], posOld[9], posOld[12], posOld[15], posOld[16], posOld[21], posOld[18], posOld[19], posOld[22], posOld[17], posOld[20], posOld[23] };
			for (int i = 0; i < 24; i++) {
				goes [i].transform.localPosition = move [i];
			}
		}

		// Hides the first group by zero scale until Covercation's intro scales it back to 1.
		for (int i = 0; i < 8; i++) {
			goes[i].transform.localScale = new Vector3 (0, 0, 0);
		}

		// The intro and closing lines; they must load before Covercation and AudioControl play
		// them.
		LanbetroSay_21 = GetObjectParam<AudioClip> ("LanbetroSay_21");
		LanbetroSay_22 = GetObjectParam<AudioClip> ("LanbetroSay_22");

		// With SceneStep 1 this plays the intro and starts the first sound.
		StartCoroutine (Covercation ());

	}

	/// <summary>
	/// A left-button press counts only if the ray hits a collider while clickControl is 1; each
	/// branch matches one of character9 to character16 by name and requires that character's gate
	/// to be open.
	/// </summary>
	void Update() {
		if (Input.GetMouseButtonDown(0)) 
		{ 
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

			RaycastHit hit;
			if (Physics.Raycast(ray, out hit)) 
			{
				if (clickControl == 1) {
					// The b group is character9 and character10; its source stops first so the
					// sound ends whether the pick is right or wrong.
					if (hit.collider.gameObject.name == "character9" && c8Control == 1) {
						Audio_b.GetComponent<AudioSource> ().Stop ();
						bincorrectClick = 1;
						c8Control = 0;
						// Sum 2 means the b sound was playing, a correct pick; sum 1 means another
						// group's sound was playing. Example: aud gives 1, AudioControl sets
						// bcorrectClick to 1, this click adds 1, and the sum is 2.
						if (bcorrectClick + bincorrectClick == 2) {
							bClickNumber++;
							goes [0].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("2", -1);
							goes [8].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("5", -1);
							goes [16].GetComponent<Renderer> ().sortingOrder = 1;
							// siteOld is captured before the position is set, and MoveCharacter's
							// first step runs at once inside StartCoroutine, so the object slides
							// from siteOld down to y -1.5 over delayTime instead of jumping.
							GameObject move = goes [16];
							Vector3 siteOld = goes [16].transform.localPosition;
							Vector3 sitePos = new Vector3 (siteOld.x, -1.5f, 0);
							goes [16].transform.localPosition = sitePos;
							StartCoroutine (MoveCharacter (move, siteOld, sitePos, delayTime));
							// Plays the middle object's reaction, then after a fixed wait switches
							// it to its settled clip.
							StartCoroutine (DelayAnimationYes (goes [8]));
						} else if (bcorrectClick + bincorrectClick == 1) {
							// The mistake flag keeps this gate closed until appearCharacter
							// reopens it after the next correct answer.
							c8Mistake = 1;
							goes [0].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("1", -1);
							goes [8].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("2", -1);
							StartCoroutine (DelayAnimationNo (goes [8]));
						}
						// Covercation runs synchronously up to its first yield, so in phase 2
						// clickControl drops to 0 in this same frame and no second click is
						// judged.
						StartCoroutine (Covercation ());
					} else if (hit.collider.gameObject.name == "character10" && c9Control == 1) {
						Audio_b.GetComponent<AudioSource> ().Stop ();
						bincorrectClick = 1;
						c9Control = 0;
						if (bcorrectClick + bincorrectClick == 2) {
							bClickNumber++;
							goes [1].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("2", -1);
							goes [9].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("5", -1);
							goes [17].GetComponent<Renderer> ().sortingOrder = 1;
							GameObject move = goes [17];
							Vector3 siteOld = goes [17].transform.localPosition;
							Vector3 sitePos = new Vector3(siteOld.x, -1.5f, 0);
							goes [17].transform.localPosition = sitePos;
							StartCoroutine (MoveCharacter (move, siteOld, sitePos, delayTime));
							StartCoroutine (DelayAnimationYes (goes [9]));
						} else if (bcorrectClick + bincorrectClick == 1) {
							c9Mistake = 1;
							goes [1].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("1", -1);
							goes [9].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("2", -1);
							StartCoroutine (DelayAnimationNo (goes [9]));
						}
						StartCoroutine (Covercation ());
					} else if (hit.collider.gameObject.name == "character11" && c10Control == 1) {
						// The p group is character11 and character12; the animation names differ
						// per group, but the flow matches the b branches.
						Audio_p.GetComponent<AudioSource> ().Stop ();
						pincorrectClick = 1;
						c10Control = 0;
						if (pcorrectClick + pincorrectClick == 2) {
							pClickNumber++;
							goes [2].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("6", -1);
							goes [10].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("5", -1);
							goes [18].GetComponent<Renderer> ().sortingOrder = 1;
							GameObject move = goes [18];
							Vector3 siteOld = goes [18].transform.localPosition;
							Vector3 sitePos = new Vector3(siteOld.x, -1.5f, 0);
							goes [18].transform.localPosition = sitePos;
							StartCoroutine (MoveCharacter (move, siteOld, sitePos, delayTime));
							StartCoroutine (DelayAnimationYes (goes [10]));
						} else if (pcorrectClick + pincorrectClick == 1) {
							c10Mistake = 1;
							goes [2].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("5", -1);
							goes [10].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("2", -1);
							StartCoroutine (DelayAnimationNo (goes [10]));
						}
						StartCoroutine (Covercation ());
					} else if (hit.collider.gameObject.name == "character12" && c11Control == 1) {
						Audio_p.GetComponent<AudioSource> ().Stop ();
						pincorrectClick = 1;
						c11Control = 0;
						if (pcorrectClick + pincorrectClick == 2) {
							pClickNumber++;
							goes [3].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("6", -1);
							goes [11].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("5", -1);
							goes [19].GetComponent<Renderer> ().sortingOrder = 1;
							GameObject move = goes [19];
							Vector3 siteOld = goes [19].transform.localPosition;
							Vector3 sitePos = new Vector3(siteOld.x, -1.5f, 0);
							goes [19].transform.localPosition = sitePos;
							StartCoroutine (MoveCharacter (move, siteOld, sitePos, delayTime));
							StartCoroutine (DelayAnimationYes (goes [11]));
						} else if (pcorrectClick + pincorrectClick == 1) {
							c11Mistake = 1;
							goes [3].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("5", -1);
							goes [11].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("2", -1);
							StartCoroutine (DelayAnimationNo (goes [11]));
						}
						StartCoroutine (Covercation ());
					} else if (hit.collider.gameObject.name == "character13" && c12Control == 1) {
						// The m group is character13 and character14.
						Audio_m.GetComponent<AudioSource> ().Stop ();
						mincorrectClick = 1;
						c12Control = 0;
						if (mcorrectClick + mincorrectClick == 2) {
							mClickNumber++;
							goes [4].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("10", -1);
							goes [12].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("5", -1);
							goes [20].GetComponent<Renderer> ().sortingOrder = 1;
							GameObject move = goes [20];
							Vector3 siteOld = goes [20].transform.localPosition;
							Vector3 sitePos = new Vector3(siteOld.x, -1.5f, 0);
							goes [20].transform.localPosition = sitePos;
							StartCoroutine (MoveCharacter (move, siteOld, sitePos, delayTime));
							StartCoroutine (DelayAnimationYes (goes [12]));
						} else if (mcorrectClick + mincorrectClick == 1) {
							c12Mistake = 1;
							goes [4].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("9", -1);
							goes [12].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("2", -1);
							StartCoroutine (DelayAnimationNo (goes [12]));
						}
						StartCoroutine (Covercation ());
					} else if (hit.collider.gameObject.name == "character14" && c13Control == 1) {
						Audio_m.GetComponent<AudioSource> ().Stop ();
						mincorrectClick = 1;
						c13Control = 0;
						if (mcorrectClick + mincorrectClick == 2) {
							mClickNumber++;
							goes [5].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("10", -1);
							goes [13].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("5", -1);
							goes [21].GetComponent<Renderer> ().sortingOrder = 1;
							GameObject move = goes [21];
							Vector3 siteOld = goes [21].transform.localPosition;
							Vector3 sitePos = new Vector3(siteOld.x, -1.5f, 0);
							goes [21].transform.localPosition = sitePos;
							StartCoroutine (MoveCharacter (move, siteOld, sitePos, delayTime));
							StartCoroutine (DelayAnimationYes (goes [13]));
						} else if (mcorrectClick + mincorrectClick == 1) {
							c13Mistake = 1;
							goes [5].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("9", -1);
							goes [13].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("2", -1);
							StartCoroutine (DelayAnimationNo (goes [13]));
						}
						StartCoroutine (Covercation ());
					} else if (hit.collider.gameObject.name == "character15" && c14Control == 1) {
						// The f group is character15 and character16.
						Audio_f.GetComponent<AudioSource> ().Stop ();
						fincorrectClick = 1;
						c14Control = 0;
						if (fcorrectClick + fincorrectClick == 2) {
							fClickNumber++;
							goes [6].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("14", -1);
							goes [14].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("5", -1);
							goes [22].GetComponent<Renderer> ().sortingOrder = 1;
							GameObject move = goes [22];
							Vector3 siteOld = goes [22].transform.localPosition;
							Vector3 sitePos = new Vector3(siteOld.x, -1.5f, 0);
							goes [22].transform.localPosition = sitePos;
							StartCoroutine (MoveCharacter (move, siteOld, sitePos, delayTime));
							StartCoroutine (DelayAnimationYes (goes [14]));
						} else if (fcorrectClick + fincorrectClick == 1) {
							c14Mistake = 1;
							goes [6].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("13", -1);
							goes [14].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("2", -1);
							StartCoroutine (DelayAnimationNo (goes [14]));
						}
						StartCoroutine (Covercation ());
					} else if (hit.collider.gameObject.name == "character16" && c15Control == 1) {
						Audio_f.GetComponent<AudioSource> ().Stop ();
						fincorrectClick = 1;
						c15Control = 0;
						if (fcorrectClick + fincorrectClick == 2) {
							// bossControl makes the delayed animation for goes[15] use clip 12
							// instead of 6.
							bossControl = 1;
							fClickNumber++;
							goes [7].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("14", -1);
							goes [15].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("11", -1);
							goes [23].GetComponent<Renderer> ().sortingOrder = 1;
							GameObject move = goes [23];
							Vector3 siteOld = goes [23].transform.localPosition;
							Vector3 sitePos = new Vector3(siteOld.x, -1.5f, 0);
							goes [23].transform.localPosition = sitePos;
							StartCoroutine (MoveCharacter (move, siteOld, sitePos, delayTime));
							StartCoroutine (DelayAnimationYes (goes [15]));
						} else if (fcorrectClick + fincorrectClick == 1) {
							// For a wrong pick on character16, the delayed clip becomes 9 instead
							// of 3.
							bossControl = 1;
							c15Mistake = 1;
							goes [7].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("13", -1);
							goes [15].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("8", -1);
							StartCoroutine (DelayAnimationNo (goes [15]));
						}
						StartCoroutine (Covercation ());
					}

				}
				}
			}
		}

	//找人物对象
	GameObject[] FindAllCharacters()
	{
		// Names run character1 to character24, so index i holds the child named with i+1;
		// Transform.Find returns null for a missing child, and the .gameObject access then throws.
		for (int i = 0; i < 24; i++) {
			string go_name = "character" + (i + 1);//根据序号匹配物体名字
			GameObject go = (character.transform.Find(go_name)).gameObject; //通过Find找物体
			goes [i] = go;
			// Saved before any shuffle so that every layout permutes the original slots.
			posOld [i] = goes [i].transform.localPosition;
		}
		return goes;
	}

	//延迟
	IEnumerator DelayAnimationYes(GameObject obj) {
		// After 0.83 seconds the reaction gives way to clip 6, or to clip 12 for the character16
		// case.
		yield return new WaitForSeconds (0.83f);
		if (bossControl == 0) {
			obj.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("6", -1);
		} else if (bossControl == 1) {
			bossControl = 0;
			obj.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("12", -1);
		}
	}

	/// <summary>
	/// The wrong-pick counterpart: wait 0.46 seconds, then clip 3, or 9 when bossControl is set;
	/// bossControl is shared, so it is read when the wait ends, not when the click happened.
	/// </summary>
	IEnumerator DelayAnimationNo(GameObject obj) {
		yield return new WaitForSeconds (0.46f);
		if (bossControl == 0) {
			obj.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("3", -1);
		} else if (bossControl == 1) {
			bossControl = 0;
			obj.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("9", -1);
		}
	}

	//场景能显示
	IEnumerator  Covercation() {

		// Intro phase: Lanbetro speaks LanbetroSay_21, waiting its full length, before the first
		// group is revealed.
		if (SceneStep == 1) {

			yield return new WaitForSeconds (1);
			lanbetro.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("4", -1);
			AudioSource.PlayClipAtPoint (LanbetroSay_21, transform.position);
			yield return new WaitForSeconds (LanbetroSay_21.length);
			lanbetro.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("2", -1);

				// Sorting order 1 puts the revealed group in front before it is scaled back up.
				for (int i = 0; i < 8; i++) {
					goes [i].GetComponent<DragonBones.UnityArmatureComponent> ().sortingOrder = 1;
				}
				for (int i = 0; i < 8; i++) {
					goes [i].transform.localScale = new Vector3 (1, 1, 1);
				}

				goes [0].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("3", -1);
				goes [1].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("3", -1);
				goes [2].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("7", -1);
				goes [3].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("7", -1);
				goes [4].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("11", -1);
				goes [5].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("11", -1);
				goes [6].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("15", -1);
				goes [7].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("15", -1);
				// Each pair plays an entry clip, then its idle clip after 0.42 seconds; the clip
				// numbers step by 4 per group.
				yield return new WaitForSeconds (0.42f);
				goes [0].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("4", -1);
				goes [1].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("4", -1);
				goes [2].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("8", -1);
				goes [3].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("8", -1);
				goes [4].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("12", -1);
				goes [5].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("12", -1);
				goes [6].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("16", -1);
				goes [7].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("16", -1);
				// The phase switches to 2 and all eight gates open, but clicks still wait for
				// clickControl, which AudioControl sets.
				StartCoroutine (AudioControl (randomAudio));
				SceneStep = 2;
				ResetControl1 ();

			} else if (SceneStep == 2) {
				// Judging phase: only one group's correct flag is set per sound and only one click
				// is judged, so at most one pair can reach 2.
				clickControl = 0;
				if (bcorrectClick + bincorrectClick == 2 || fcorrectClick + fincorrectClick == 2 || mcorrectClick + mincorrectClick == 2 || pcorrectClick + pincorrectClick == 2) {
					AudioSource.PlayClipAtPoint (wshd, transform.position);
					AudioSource.PlayClipAtPoint (bf5, transform.position);
					// Flags must clear before LanbetroYes starts AudioControl, which sets a new
					// correct flag.
					ReseChect ();
					// Incremented before LanbetroYes so that AudioControl picks the next entry of
					// aud.
					finishNumber++;
					StartCoroutine (LanbetroYes ());
					// This wait keeps the coroutine alive for 2 seconds after the feedback has
					// started.
					yield return new WaitForSeconds (2);
				} else if (bcorrectClick + bincorrectClick == 0 || fcorrectClick + fincorrectClick == 0 || mcorrectClick + mincorrectClick == 0 || pcorrectClick + pincorrectClick == 0) {
					// All four sources stop because the wrong pick stopped only its own group's
					// source, and the playing sound belongs to another group.
					Audio_b.GetComponent<AudioSource> ().Stop ();
					Audio_f.GetComponent<AudioSource> ().Stop ();
					Audio_m.GetComponent<AudioSource> ().Stop ();
					Audio_p.GetComponent<AudioSource> ().Stop ();

					AudioSource.PlayClipAtPoint (bf2, transform.position);
					AudioSource.PlayClipAtPoint (character1, transform.position);
					ReseChect ();
					StartCoroutine (LanbetroNo ());
				}
			}

		}

	/// <summary>
	/// Clears all eight pair flags; it is called on both outcomes before the next sound.
	/// </summary>
	void ReseChect() {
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
	/// Opens every click gate; it is called once, when the intro ends.
	/// </summary>
	void ResetControl1() {
		c8Control = 1;
		c9Control = 1;
		c10Control = 1;
		c11Control = 1;
		c12Control = 1;
		c13Control = 1;
		c14Control = 1;
		c15Control = 1;
	}


	//移动函数A
	IEnumerator MoveCharacter(GameObject obj, Vector3 startPos, Vector3 endPos, float time)
	{
		// Interpolates with t = dur/time, which Vector3.Lerp clamps to 1. Example: with time 1 and
		// 0.3-second frames, t runs 0.3, 0.6, 0.9, then 1.2 clamped to 1, after which dur exceeds
		// time and the loop ends.
		float dur = 0f;
		while (dur <= time) 
		{
			dur += Time.deltaTime;
			obj.transform.localPosition = Vector3.Lerp (startPos, endPos, dur/time);
			yield return null;
		}
	}

	//提示词
	IEnumerator LanbetroYes(){

		// The int overload excludes 6, so this gives 1 to 5, matching the five praise clips. LanbetroNo
		// uses 1 to 6 for its six clips.
		welldoneNumber = Random.Range (1, 6);

		// Lanbetro's praise animation variant depends on whether finishNumber is still 0.
		if (finishNumber == 0) {
			lanbetro.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("7", -1);
		} else {
			lanbetro.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("9", -1);
		}
		// The chosen praise clip plays, and the coroutine waits its length before returning
		// Lanbetro to idle.
		if (welldoneNumber == 1) {
			AudioSource.PlayClipAtPoint (welldone1, transform.position);
			yield return new WaitForSeconds (welldone1.length);
		}else if (welldoneNumber == 2) {
			AudioSource.PlayClipAtPoint (welldone2, transform.position);
			yield return new WaitForSeconds (welldone2.length);
		}else if (welldoneNumber == 3) {
			AudioSource.PlayClipAtPoint (welldone3, transform.position);
			yield return new WaitForSeconds (welldone3.length);
		}else if (welldoneNumber == 4) {
			AudioSource.PlayClipAtPoint (welldone4, transform.position);
			yield return new WaitForSeconds (welldone4.length);
		}else if (welldoneNumber == 5) {
			AudioSource.PlayClipAtPoint (welldone5, transform.position);
			yield return new WaitForSeconds (welldone5.length);
		}
		if (finishNumber == 0) {
			lanbetro.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("1", -1);
		} else {
			lanbetro.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("2", -1);
		}
		// appearCharacter and AudioControl run side by side, so the next sound can start while
		// wrongly picked characters are still being restored.
		StartCoroutine (appearCharacter ());
		StartCoroutine (AudioControl (randomAudio));
	}

	/// <summary>
	/// Feedback for a wrong pick: a random mistake line with Lanbetro's matching animation, then
	/// the same round's sound again; appearCharacter is not called, so wrongly picked characters
	/// stay closed.
	/// </summary>
	IEnumerator LanbetroNo(){

		// The int overload gives 1 to 6, one value per mistake clip.
		mistakeNumber = Random.Range (1, 7);

		if (finishNumber == 0) {
			lanbetro.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("6", -1);
		} else {
			lanbetro.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("8", -1);
		}
		if (mistakeNumber == 1) {
			AudioSource.PlayClipAtPoint (mistake1, transform.position);
			yield return new WaitForSeconds (mistake1.length);
		}else if (mistakeNumber == 2) {
			AudioSource.PlayClipAtPoint (mistake2, transform.position);
			yield return new WaitForSeconds (mistake2.length);
		}else if (mistakeNumber == 3) {
			AudioSource.PlayClipAtPoint (mistake3, transform.position);
			yield return new WaitForSeconds (mistake3.length);
		}else if (mistakeNumber == 4) {
			AudioSource.PlayClipAtPoint (mistake4, transform.position);
			yield return new WaitForSeconds (mistake4.length);
		}else if (mistakeNumber == 5) {
			AudioSource.PlayClipAtPoint (mistake5, transform.position);
			yield return new WaitForSeconds (mistake5.length);
		}else if (mistakeNumber == 6) {
			AudioSource.PlayClipAtPoint (mistake6, transform.position);
			yield return new WaitForSeconds (mistake6.length);
		}
		if (finishNumber == 0) {
			lanbetro.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("1", -1);
		} else {
			lanbetro.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("2", -1);
		}
		// No delay follows the clip wait, so the replayed sound starts as soon as the line ends.
		StartCoroutine (AudioControl (randomAudio));
	}

	/// <summary>
	/// Restores each character marked wrong since the last correct answer. The 0.42-second waits
	/// run one after another, so with two marked characters the second one reopens 0.84 seconds in,
	/// possibly after AudioControl has set clickControl to 1.
	/// </summary>
	IEnumerator appearCharacter(){
		AudioSource.PlayClipAtPoint (character3, transform.position);
		// Each block replays the group's entry and idle clips, reopens the gate and resets the
		// middle object to clip 1.
		if (c8Mistake == 1) {
			goes [0].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("3", -1);
			yield return new WaitForSeconds (0.42f);
			goes [0].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("4", -1);
			c8Control = 1;
			c8Mistake = 0;
			goes [8].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("1", -1);
		}
		if (c9Mistake == 1) {
			goes [1].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("3", -1);
			yield return new WaitForSeconds (0.42f);
			goes [1].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("4", -1);
			c9Control = 1;
			c9Mistake = 0;
			goes [9].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("1", -1);
		}
		if (c10Mistake == 1) {
			goes [2].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("7", -1);
			yield return new WaitForSeconds (0.42f);
			goes [2].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("8", -1);
			c10Control = 1;
			c10Mistake = 0;
			goes [10].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("1", -1);
		}
		if (c11Mistake == 1) {
			goes [3].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("7", -1);
			yield return new WaitForSeconds (0.42f);
			goes [3].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("8", -1);
			c11Control = 1;
			c11Mistake = 0;
			goes [11].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("1", -1);
		}
		if (c12Mistake == 1) {
			goes [4].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("11", -1);
			yield return new WaitForSeconds (0.42f);
			goes [4].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("12", -1);
			c12Control = 1;
			c12Mistake = 0;
			goes [12].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("1", -1);
		}
		if (c13Mistake == 1) {
			goes [5].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("11", -1);
			yield return new WaitForSeconds (0.42f);
			goes [5].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("12", -1);
			c13Control = 1;
			c13Mistake = 0;
			goes [13].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("1", -1);
		}
		if (c14Mistake == 1) {
			goes [6].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("15", -1);
			yield return new WaitForSeconds (0.42f);
			goes [6].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("16", -1);
			c14Control = 1;
			c14Mistake = 0;
			goes [14].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("1", -1);
		}
		if (c15Mistake == 1) {
			goes [7].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("15", -1);
			yield return new WaitForSeconds (0.42f);
			goes [7].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("16", -1);
			c15Control = 1;
			c15Mistake = 0;
			// goes[15] returns to clip 7 rather than 1.
			goes [15].GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("7", -1);
		}
	}

	//声音控制
	public IEnumerator AudioControl(float randomAudio) {

		// Each order matches its layout and uses every code exactly twice, once for each of a
		// group's two characters.
		if (randomNumber == 1) {
			aud = new int[] { 1, 1, 2, 2, 3, 3, 4, 4};
		} else if (randomNumber == 2) {
			aud = new int[] { 4, 4, 3, 3, 2, 2, 1, 1};
		} else if(randomNumber == 3) {
			aud = new int[] { 4, 1, 2, 3, 1, 2, 3, 4};
		} else if(randomNumber == 4) {
			aud = new int[] { 1, 3, 1, 4, 2, 3, 2, 4};
		}

		// finishNumber selects the round; from 8 on no branch matches, and the passed-in value
		// stays.
		if (finishNumber == 0) {
			randomAudio = aud [0];
		} else if (finishNumber == 1) {
			randomAudio = aud [1];
		} else if (finishNumber == 2) {
			randomAudio = aud [2];
		} else if (finishNumber == 3) {
			randomAudio = aud [3];
		} else if (finishNumber == 4) {
			randomAudio = aud [4];
		} else if (finishNumber == 5) {
			randomAudio = aud [5];
		} else if (finishNumber == 6) {
			randomAudio = aud [6];
		} else if (finishNumber == 7) {
			randomAudio = aud [7];
		}
		// Finish test: both characters of all four groups have been answered. Setting randomAudio
		// to 0 means no sound starts below.
		if (bClickNumber == 2 && fClickNumber == 2 && mClickNumber == 2 && pClickNumber == 2) {
			randomAudio = 0;
			// The closing line and the video scene load happen only when finishNumber has reached
			// 8.
			if (finishNumber == 8) {
				lanbetro.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("4", -1);
				AudioSource.PlayClipAtPoint (LanbetroSay_22, transform.position);
				yield return new WaitForSeconds (LanbetroSay_22.length);
				lanbetro.GetComponent<DragonBones.UnityArmatureComponent> ().animation.Play ("2", -1);
				LevelManager.getInstance().LoadVideoScene ("scene_2.mp4", "scene_3");
			}
		}
		yield return null;
		// Codes map 1 to b, 2 to p, 3 to m and 4 to f; the chosen group's correct flag later pairs
		// with the click flag set in Update.
		if (randomAudio == 1) {
			Audio_b.GetComponent<AudioSource> ().Play ();
			bcorrectClick = 1;
		} else if (randomAudio == 2) {
			Audio_p.GetComponent<AudioSource> ().Play ();
			pcorrectClick = 1;
		} else if (randomAudio == 3) {
			Audio_m.GetComponent<AudioSource> ().Play ();
			mcorrectClick = 1;
		} else if (randomAudio == 4) {
			Audio_f.GetComponent<AudioSource> ().Play ();
			fcorrectClick = 1;
		}

		// Clicks open half a second after the sound starts.
		yield return new WaitForSeconds (0.5f);
		clickControl = 1;
	}



}
