/*
 * Drives the bee on a menu scene and sends the player into a chosen game. A mouse press stops the
 * bee's tweens, and while the button is held a raycast matches the hit collider's name to a scene
 * name stored in CommonData.curGameName. On release the bee flies toward the pointer, and if a
 * game was picked it shrinks and "Loading" is requested. Start subscribes to Messenger events that
 * switch effect objects on or off from PlayerPrefs flags and set three visibility flags, and
 * OnDestroy removes the same listeners. Update combines those flags with the flight direction to
 * broadcast "StopFllowCamera".
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
/// <summary>
/// Bee player control.
/// </summary>
public class BeePlayerControl : MonoBehaviour
{
	bool isMouseDown;
	GameObject MoveObject;
	GameObject BeePlayer;
	bool isVisible1;
	bool isVisible3;
	private bool isVisible2 = true;
	public static bool isShowGame, isShowWuKong, isStopFlash = true;
	AudioSource audioPlayerBg;
	private int _direction;
	private bool isStopCameraFollow;
	private GameObject MainCamera;
	private bool isGo;
	private string _goWhere;
	public AudioClip _bgAudio;
	private GameObject _effects;
	private GameObject _wukongeffect;
	private GameObject _movies;
	private GameObject _writeEffects;
	private Vector3 _flyPos = Vector3.zero;
	/// <summary>
	/// Fetches the current activity through the UnityPlayer Java class and calls its AndroidUnitLog
	/// method, so it goes through the Android Java bridge rather than Unity's console.
	/// </summary>
	public static void DebugLog(string title, string value)
	{
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");  
		jo.Call ("AndroidUnitLog", new object[] {title, value});
	}
	/// <summary>
	/// Set by "IsVisible1" broadcasts; Update reads it only while isVisible2 is false, pairing it
	/// with rightward flight (_direction 0).
	/// </summary>
	private void IsVisible1(bool _value)
	{
		isVisible1 = _value;
	}

	private void IsVisible2(bool _value)
	{
		isVisible2 = _value;
		// isStopCameraFollow and the broadcast take the opposite of the flag. Example: false stops
		// follow and sends true.
		isStopCameraFollow = !isVisible2;
		// Update's camera checks dereference MainCamera only while isVisible2 is false, and
		// isVisible2 becomes false only here, so the camera is already looked up by then.
		MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		Messenger<bool>.Broadcast("StopFllowCamera",!isVisible2);
	}

	/// <summary>
	/// Set by "IsVisible3" broadcasts; Update reads it only when isVisible2 and isVisible1 are both
	/// false, pairing it with leftward flight (_direction 1).
	/// </summary>
	private void IsVisible3(bool _value)
	{
		isVisible3 = _value;
	}

	/// <summary>
	/// Both branches start a 4-second iTween move to the target, 0.5 units lower, with z forced to
	/// 0. When a game was picked, the coroutine waits 1.5 s, shrinks the bee over 1.5 s, and after
	/// another 1 s (2.5 s in all) requests "Loading" without waiting for the move to finish. isGo
	/// is not cleared in this class, so input stays locked afterward.
	/// </summary>
	IEnumerator playerMove(Vector3 _pos)
	{
		if(isGo)
		{
			iTween.MoveTo(BeePlayer, new Vector3(_pos.x,_pos.y-0.5f,0), 4);
			yield return new WaitForSeconds(1.5f);
			iTween.ScaleTo(BeePlayer, new Vector3(0.01f, 0.01f, 0), 1.5f);
			yield return new WaitForSeconds(1);
			LevelManager.getInstance().LoadNextScene("Loading");
		}
		else
		{
			iTween.MoveTo(BeePlayer, new Vector3(_pos.x,_pos.y-0.5f,0), 4);
			yield return null;
		}
	}

	/// <summary>
	/// Waits one second after Start, then calls checkUpdate on the current Android activity.
	/// </summary>
	IEnumerator checkUpdate()
	{
		yield return new WaitForSeconds(1);
		AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject> ("currentActivity");  
		jo.Call ("checkUpdate");
		yield return null;
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so Effects, write_effect and effect_wukong must
	/// be active when the scene loads; they are looked up before checkShowCallBack toggles them.
	/// initAudio must run before PlayCustomAudioBg, which uses the source it finds.
	/// </summary>
	void Start ()
	{
		Messenger.AddListener("isShowGame",showGame);
		Messenger.AddListener("isShowWuKong", showWuKong);
		Messenger.AddListener("isStopFlash",showFlash);
		BeePlayer = GameObject.Find("Player");
		Messenger<bool>.AddListener("IsVisible1", IsVisible1);
		Messenger<bool>.AddListener("IsVisible2", IsVisible2);
		Messenger<bool>.AddListener("IsVisible3", IsVisible3);
		_effects = GameObject.Find ("Effects");
		_effects.SetActive(false);
		_writeEffects = GameObject.Find ("write_effect");
		string _pyWeb = PlayerPrefs.GetString ("WriteEnable", "0");
		// Any stored string containing the character "1" enables the effect, for example "1" or
		// "10"; the default "0" keeps it hidden.
		if(_pyWeb.Contains("1"))
		{
			_writeEffects.SetActive(true);
		}
		else
		{
			_writeEffects.SetActive(false);
		}
		_wukongeffect = GameObject.Find ("effect_wukong");
		// Applies every PlayerPrefs flag once at startup; the string argument is not read.
		checkShowCallBack (string.Empty);
		initAudio ();
		PlayCustomAudioBg (_bgAudio, true);
		StartCoroutine (checkUpdate ());
	}
	/// <summary>
	/// Removes each listener Start added, so Messenger stops calling into this destroyed component.
	/// </summary>
	void OnDestroy()
	{
		Messenger<bool>.RemoveListener("IsVisible1", IsVisible1);
		Messenger<bool>.RemoveListener("IsVisible2", IsVisible2);
		Messenger<bool>.RemoveListener("IsVisible3", IsVisible3);	
		Messenger.RemoveListener("isShowGame",showGame);
		Messenger.RemoveListener("isShowWuKong", showWuKong);
		Messenger.RemoveListener("isStopFlash",showFlash);
	}

	private void showGame()
	{
		// "ShowPinYin" defaults to "0", so Effects stays hidden until the stored value contains
		// "1".
		string _pyWeb = PlayerPrefs.GetString ("ShowPinYin", "0");
		if(_pyWeb.Contains("1"))
		{
			DebugLog("callback","py");
			_effects.SetActive(true);
		}
		else
		{
			_effects.SetActive(false);
		}
	}
	
	private void showWuKong()
	{
		string _pyWeb = PlayerPrefs.GetString ("ShowWuKong", "0");
		if(_pyWeb.Contains("1"))
		{
			DebugLog("callback","wk");
			_wukongeffect.SetActive(true);
		}
		else
		{
			_wukongeffect.SetActive(false);
		}
	}

	private void showFlash()
	{
		// The default here is "1", so the log is written unless a value without "1" has been
		// stored; no object is toggled.
		string _pyWeb = PlayerPrefs.GetString ("ShowFlash", "1");
		if(_pyWeb.Contains("1"))
		{
			DebugLog("callback","flash");
		}
	}

	private void checkShowCallBack(string _value)
	{
		showGame ();
		showWuKong ();
		showFlash ();
		string _pyWeb = PlayerPrefs.GetString ("WriteEnable", "0");
		if(_pyWeb.Contains("1"))
		{
			_writeEffects.SetActive(true);
		}
		else
		{
			_writeEffects.SetActive(false);
		}
	}

	void initAudio()
	{
		audioPlayerBg = GameObject.Find ("AudioPlayer").GetComponent<AudioSource>();

	}

	/// <summary>
	/// Loop and volume are set after Play and take effect on the already playing source; the volume
	/// is fixed at 0.5.
	/// </summary>
	void PlayCustomAudioBg(AudioClip clip, bool isLoop)
	{
		audioPlayerBg.clip = clip;
		audioPlayerBg.Play();
		audioPlayerBg.loop = isLoop;
		audioPlayerBg.volume = 0.5f;
	}

	void Update()
	{
		// iTween.Stop with true also stops tweens on the bee's children, so a new press cancels an
		// unfinished flight.
		if (Input.GetMouseButtonDown (0) && !isGo) 
		{
			isMouseDown = true;
			iTween.Stop(BeePlayer,true);
		}
		
		// While the button is held, the raycast repeats every frame until it hits a named effect
		// collider. Once isGo is set, this block stops, but isMouseDown stays true, so the release
		// below still sends the bee, and playerMove then loads the scene. Only 3D colliders are
		// hit by Physics.Raycast.
		if(isMouseDown && !isGo)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition );
			RaycastHit hit;
			
			if( Physics.Raycast( ray, out hit ) ) 
			{
				if(hit.collider.gameObject.name == "write_effect")
				{
					int _idx = Random.Range(1,10);
					isGo = true;
					// _goWhere is stored only for this target; the other targets write only to
					// CommonData.curGameName.
					_goWhere = "writescene_1";
					CommonData.curGameName = _goWhere;
				}
				else if(hit.collider.gameObject.name == "effect_frog")
				{
					isGo = true;
					CommonData.curGameName = "Frog_Scene";
				}
				else if(hit.collider.gameObject.name == "effect_fish")
				{
					
					isGo = true;
					CommonData.curGameName = "Fish_Scene";
				}
				else if(hit.collider.gameObject.name == "effect_apple")
				{
					
					isGo = true;
					CommonData.curGameName = "scene_apple";
				}
				else if(hit.collider.gameObject.name == "effect_flower")
				{
					
					isGo = true;
					CommonData.curGameName = "scene_flower";
				}
				else if(hit.collider.gameObject.name == "effect_fruit")
				{		
					isGo = true;
					CommonData.curGameName = "Fruit_Scene";
				}
				else if(hit.collider.gameObject.name == "effect_mogu")
				{		
					isGo = true;
					CommonData.curGameName = "scene_mogu";
				}
				else if(hit.collider.gameObject.name == "effect_wukong")
				{
					Debug.Log ("wukong");
					isGo = true;
					CommonData.curGameName = "WuKongMainMenu";
				}
				else if(hit.collider.gameObject.name == "effect_xiaolu")
				{
					isGo = true;
					CommonData.curGameName = "scene_deer";
				}
				else if(hit.collider.gameObject.name == "effect_Tree")
				{
					isGo = true;
					CommonData.curGameName = "scene_plantTree";
				}
				else if(hit.collider.gameObject.name == "effect_stoneman")
				{
					isGo = true;
					CommonData.curGameName = "scene_lang";
				}
				else if(hit.collider.gameObject.name == "effect_fire")
				{
					isGo = true;
					CommonData.curGameName = "scene_fire";
				}
				else if(hit.collider.gameObject.name == "effect_deer")
				{
					isGo = true;
					CommonData.curGameName = "scene_heatDeer";
				}
				else if(hit.collider.gameObject.name == "effect_quanshui")
				{
					isGo = true;
					CommonData.curGameName = "scene_quanshui";
				}
				else if(hit.collider.gameObject.name == "effect_mouse")
				{
					isGo = true;
					CommonData.curGameName = "scene_hitMouse";
				}
				else if(hit.collider.gameObject.name == "effect_shell")
				{
					isGo = true;
					CommonData.curGameName = "scene_beike";
				}
				else if(hit.collider.gameObject.name == "effect_baoxiang")
				{
					isGo = true;
					CommonData.curGameName = "scene_baoxiang";
				}
				else if(hit.collider.gameObject.name == "effect_movie")
				{
					isGo = true;
					CommonData.curGameName = "english_level1_scene_1";
				}
				else if(hit.collider.gameObject.name == "effect_story")
				{
					isGo = true;
					CommonData.curGameName = "story_main";
				}
				else if(hit.collider.gameObject.name == "effect_dog")
				{
					isGo = true;
					CommonData.curGameName = "englis_level2_scene_1";
				}
				
			}
		}
		
		if (Input.GetMouseButtonUp (0) && isMouseDown) 
		{	
			// _direction is 0 when the target lies right of the bee, with rotation reset, and 1
			// otherwise, with the bee mirrored by a 180° Y rotation. Example: bee at x 2, target
			// at x 5 gives 5 - 2 > 0, so direction 0.
			_flyPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			if(_flyPos.x - BeePlayer.transform.position.x > 0)
			{
				_direction = 0;
				BeePlayer.transform.localRotation = Quaternion.Euler(0,0,0);
			}
			else
			{
				BeePlayer.transform.localRotation = Quaternion.Euler(0,180,0);
				_direction = 1;
			}
			if(BeePlayer != null)
			{
				isMouseDown = false;
				StartCoroutine(playerMove(_flyPos));
			}
		}

		// When flight turns away from the active side, following stops with a single broadcast,
		// and the flag prevents repeats. It resumes when the bee is within one unit on that side
		// of the camera. Example: bee x 3.4, camera x 3.0 gives a difference of 0.4, which lies
		// between 0 and 1, so following resumes.
		if(!isVisible2)
		{
			if(isVisible1)
			{
				if(_direction == 0)
				{
					if(isStopCameraFollow)
					{
						Debug.Log ( BeePlayer.transform.position.x + " " + MainCamera.transform.position.x );
						if(BeePlayer.transform.position.x - MainCamera.transform.position.x > 0)
						{
							if(BeePlayer.transform.position.x - MainCamera.transform.position.x <1)
							{
								Messenger<bool>.Broadcast("StopFllowCamera",false);
								isStopCameraFollow = false;
							}
						}
					}
				}
				else
				{
					if(!isStopCameraFollow)
					{
						isStopCameraFollow = true;
						Messenger<bool>.Broadcast("StopFllowCamera",true);
					}
				}
			}
			else if(isVisible3)
			{
				// This mirrors the isVisible1 branch for leftward flight: following resumes when
				// the difference is between -1 and 0.
				if(_direction == 1)
				{
					if(isStopCameraFollow)
					{
						if(BeePlayer.transform.position.x - MainCamera.transform.position.x < 0)
						{
							if(BeePlayer.transform.position.x - MainCamera.transform.position.x >-1)
							{
								Messenger<bool>.Broadcast("StopFllowCamera",false);
								isStopCameraFollow = false;
							}
						}
					}
				}
				else
				{
					if(!isStopCameraFollow)
					{
						isStopCameraFollow = true;
						Messenger<bool>.Broadcast("StopFllowCamera",true);
					}
				}
			}
		}
	}
}
