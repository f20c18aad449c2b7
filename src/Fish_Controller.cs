/*
 * Moves one clickable fish back and forth along iTween paths and reports it when clicked. Start
 * picks a random direction and starts fishMove or fishMoveBack. Each coroutine places the fish at
 * a path start, waits a random delay, then tweens it, and iTween's completion callback starts the
 * opposite coroutine, so the fish keeps alternating. Update raycasts the held pointer; a hit while
 * touch is enabled clears this fish's flag and the shared CommonData.isFishingEnable and
 * broadcasts "fish_get", and a matching "fish_wait" re-enables the fish.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DragonBones;

public class Fish_Controller : MonoBehaviour {
	private FishObject _fishNode;
	private GameObject _fish_object;
	/// <summary>
	/// Each index holds the same named path in stored order; pathListReserve holds it reversed.
	/// </summary>
	private List<Vector3 []> pathList;
	private List<Vector3 []> pathListReserve;
	private UnityArmatureComponent _fish;
	private int _direction;
	public string _name;
	/// <summary>
	/// Cleared on a catch; set again by fishWait or when a new path starts.
	/// </summary>
	private bool _touchEnable;
	private GameObject completeObject;
	private int pathIndex;
	public int _fishType;
	public const int BANDIANYU = 1; 				//斑点鱼
	public const int XIAOCHOUYU = 2;				//小丑鱼
	public const int PANGXIE = 3;
	public const int MANYU = 4;
	public const int HAIMA = 5;
	public const int HAIXING = 6;
	public const int REDAIYU = 7; 					//热带鱼
	public const int SHUIMU = 8;
	public const int TUNYU = 9; 					//吞鱼
	public const int WUZHEI = 10;					//无贼鱼

	/// <summary>
	/// Stays true from mouse press until release, so the raycast repeats every held frame.
	/// </summary>
	private bool isTouched;
	// Use this for initialization
	void Start () {
		Messenger<int>.AddListener ("fish_wait", fishWait);
		_fishNode = new FishObject ();
		// Random.Range with int bounds excludes the upper bound, giving 0 or 1.
		_direction = Random.Range (0, 2);
		_touchEnable = false;
		// Shared by every fish, so each spawning fish turns fishing back on.
		CommonData.isFishingEnable = true;
		pathList = new List<Vector3 []> ();
		pathListReserve = new List<Vector3 []> ();

		_fish_object = this.transform.gameObject;
		_fish = this.transform.Find ("fish").GetComponent<UnityArmatureComponent>();
		_fishNode.setFish (_fish_object);
		_fishNode.setType (_fishType);
		initPath ();
		if (_direction == 0) {
			StartCoroutine (fishMove());
		} else {
			StartCoroutine (fishMoveBack ());
		}

	}

	void OnDestroy(){
		Messenger<int>.RemoveListener ("fish_wait", fishWait);
	}

	private void initPath(){
		pathList.Clear ();
		pathListReserve.Clear ();

		for (int i = 1; i < 9; i++) {
			string str_iTween_path_name = "fish_path_" + i;
			pathListReserve.Add (iTweenPath.GetPathReversed (str_iTween_path_name));
			pathList.Add (iTweenPath.GetPath (str_iTween_path_name));
		}
	}

	IEnumerator fishMove(){
		_direction = 0;
		_fishNode.setDirection (0);
		// Range 0 to 5, so only six of the eight loaded paths are ever chosen.
		pathIndex = Random.Range (0, 6);
		_fish_object.transform.position = pathListReserve[pathIndex][0];
		int _delayTime = Random.Range (1, 10);
		yield return new WaitForSeconds (_delayTime);
		// In this direction touch is enabled only after the delay; fishMoveBack enables it before
		// waiting.
		_touchEnable = true;
		_fish.animation.Play ("1",-1);
		Hashtable args = new Hashtable ();
		args.Add ("easeType", iTween.EaseType.linear);
		args.Add ("time", 15f);
		args.Add ("loopType", iTween.LoopType.none);
		args.Add ("path", pathListReserve[pathIndex]);
		args.Add ("oncomplete", "OnComplete");
		// OnComplete is sent to this object and starts fishMoveBack once the 15-second tween ends.
		args.Add ("onCompleteTarget", _fish_object);
		iTween.MoveTo (_fish_object.gameObject,args);
		yield return new WaitForSeconds (15);
	}

	IEnumerator fishMoveBack(){
		_direction = 1;
		_fishNode.setDirection (1);
		_touchEnable = true;
		_fish.animation.Play ("4",-1);
		pathIndex = Random.Range (0, 6);
		_fish_object.transform.position = pathList[pathIndex][0];
		int _delayTime = Random.Range (1, 10);
		yield return new WaitForSeconds (_delayTime);
		Hashtable args = new Hashtable ();
		args.Add ("easeType", iTween.EaseType.linear);
		args.Add ("time", 20f);
		args.Add ("loopType", iTween.LoopType.none);
		args.Add ("path", pathList[pathIndex]);
		args.Add ("oncomplete", "OnCompleteBack");
		args.Add ("onCompleteTarget", _fish_object);
		iTween.MoveTo (_fish_object.gameObject,args);
		yield return new WaitForSeconds (20);
	}

	void OnComplete(){
		StartCoroutine (fishMoveBack ());
	}

	void OnCompleteBack(){
		StartCoroutine (fishMove ());
	}

	void fishWait(int _type){
		// Every fish of the broadcast type becomes clickable again.
		if (_type == _fishType) {
			_touchEnable = true;
		}
	}

	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			isTouched = true;
		}

		if (Input.GetMouseButtonUp (0)) {
			isTouched = false;
		}
		if (isTouched && CommonData.isFishingEnable) {
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint (Input.mousePosition), Vector2.zero);
			// Every fish runs this check; the name test picks the one under the pointer.
			if (hit.collider != null && _touchEnable && hit.collider.gameObject.name == _name) {
				_touchEnable = false;
				CommonData.isFishingEnable = false;
				Messenger<FishObject>.Broadcast ("fish_get", _fishNode);
			}
		}
	}
}
