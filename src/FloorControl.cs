/*
 * Recycles floor tiles as the camera scrolls horizontally and labels each with a level texture.
 * Update moves a floor by three tile widths once the camera is more than half that span away, then
 * recomputes the level index from the new x and calls SetThumb, which puts one texture on both the
 * thumbnail and number renderers. Start labels once from the starting position. "Msg_OpenDoor"
 * opens the door animation only on the floor whose name matches.
 */
using UnityEngine;

public class FloorControl : MonoBehaviour {
    private GameObject main_camera;
	private Animator anim;
    public GameObject levelThumb;
    public GameObject levelNum;
	public Texture texture1 = null;
	public Texture texture2 = null;
	public Texture texture3 = null;
	public Texture texture4 = null;
	public Texture texture5 = null;
	public Texture texture6 = null;
	public Texture texture7 = null;
	public Texture texture8 = null;
	public Texture texture9 = null;
	public Texture texture10 = null;

    public static float WIDTH = 12.8f;
    /// <summary>
    /// With WIDTH 12.8 the wrap span is 38.4.
    /// </summary>
    public static int MODEL_NUM = 3;

    private bool changeTexture;

    void Start() {
		changeTexture = false;
        main_camera = GameObject.FindGameObjectWithTag("MainCamera");
		anim = this.GetComponent<Animator> ();
		Messenger<int>.AddListener ("Msg_OpenDoor", OpenDoor);
		// The 6.4 offset makes x = 0 give 0 and x = 12.8 give 1; without a modulo, x = 128 gives
		// 10.
		int _floorIndex = (int)((this.transform.position.x + 6.4) / WIDTH);

		SetThumb (_floorIndex);

    }

	void OpenDoor(int index){
		string _str = "Floor" + index;
		if (this.gameObject.name == _str) {
			anim.SetBool ("open", true);
		}
	}

	void OnDestroy(){
		Messenger<int>.RemoveListener ("Msg_OpenDoor", OpenDoor);
	}

    void Update() {
        float distance = WIDTH * MODEL_NUM;
        Vector3 _floor_position = this.transform.position;
        Vector3 _camera_position = main_camera.transform.position;
        // Jumps forward once the floor is more than 19.2 behind the camera; the next check mirrors
        // this.
        if (_floor_position.x + distance / 2 < _camera_position.x) {
            _floor_position.x = _floor_position.x + distance;
			this.transform.position = _floor_position;
			changeTexture = true;
        }

        if (_camera_position.x < _floor_position.x - distance / 2) {
            _floor_position.x = _floor_position.x - distance;
			this.transform.position = _floor_position;
			changeTexture = true;
        }
		if (changeTexture) {
			//计算当前整层共消除了多少次，来判断当前的框架是第几层
			int _floorIndex = 0;
			if (_floor_position.x < 0) {
				//负区域
				int value = (int)((_floor_position.x - 6.4) / WIDTH);
				value = Mathf.Abs (value);
				int _temp;
				if (value >= 10) {
					_temp = value % 10;
				}else {
					_temp = value;
				}
				// A value of 0 or a multiple of 10 gives 10, which SetThumb treats like 0.
				_floorIndex =  (10 - _temp);
				Debug.Log ("value="+value+",floorIndex="+_floorIndex);
			}else {
				//正区域
				_floorIndex = (int)(((_floor_position.x + 6.4) / WIDTH) % 10);
				Debug.Log ("floor_position.x = " + _floor_position.x +",floorIndex = " + _floorIndex);
			}


			SetThumb (_floorIndex);
			changeTexture = false;
		}
    }

    void SetThumb(int index) {
        Debug.Log("SetThumb");
        if (levelThumb != null) {
            Material _thumb_material = levelThumb.GetComponent<Renderer>().material;
            Material _level_num_material = levelNum.GetComponent<Renderer>().material;
			// Indices outside 0 to 10 leave both textures unchanged.
			switch (index) {
			case 1:
				_thumb_material.mainTexture = texture1;
				_level_num_material.mainTexture = texture1;
				break;
			case 2:
				_thumb_material.mainTexture = texture2;
				_level_num_material.mainTexture = texture2;
				break;
			case 3:
				_thumb_material.mainTexture = texture3;
				_level_num_material.mainTexture = texture3;
				break;
			case 4:
				_thumb_material.mainTexture = texture4;
				_level_num_material.mainTexture = texture4;
				break;
			case 5:
				_thumb_material.mainTexture = texture5;
				_level_num_material.mainTexture = texture5;
				break;
			case 6:
				_thumb_material.mainTexture = texture6;
				_level_num_material.mainTexture = texture6;
				break;
			case 7:
				_thumb_material.mainTexture = texture7;
				_level_num_material.mainTexture = texture7;
				break;
			case 8:
				_thumb_material.mainTexture = texture8;
				_level_num_material.mainTexture = texture8;
				break;
			case 9:
				_thumb_material.mainTexture = texture9;
				_level_num_material.mainTexture = texture9;
				break;
			case 0:
			case 10:
				_thumb_material.mainTexture = texture10;
				_level_num_material.mainTexture = texture10;
				break;
            }
        }
    }
}
