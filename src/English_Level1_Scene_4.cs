/*
 * Runs a drag-and-drop fruit matching scene. Start finds four fruit objects, saves their
 * positions, subscribes FruitMatch to the "FruitMatch_4" message and starts the intro, which plays
 * a clip and shuffles the fruits onto each other's spots. Update lets the player grab a fruit with
 * the mouse and drag it under the cursor, and on release sends it back to its shuffled spot unless
 * the static isMatched flag is set. Each FruitMatch message counts one match, and the fourth leads
 * to the Loading scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class English_Level1_Scene_4 : MonoBehaviour {
    /// <summary>
    /// bannerList and postitionList are filled in the same order (Apple, Orange, Banana, Peach), so
    /// index i in one lines up with index i in the other.
    /// </summary>
    private List<GameObject> bannerList;
    private List<Vector3> postitionList;
    private bool isWorking = false;
    private bool isTouched = false; // 是否开始点击
    private GameObject _objectMove = null; // 当前拖拽的对象

    public static bool isMatched = false; // 是否对上
    public static bool isStay = false; // 是否与banner碰上
    private Vector3 _org_pos; // 当前拖拽对象的初始位置
    private AudioClip _game_audio;
    private int FinishNum = 0;
    private AudioSource AudioPlayer;
    /// <summary>
    /// Maps each fruit name to the spot it was shuffled onto, and released fruits tween back to
    /// that spot.
    /// </summary>
    private Dictionary<string, Vector3> posList;
    // Use this for initialization
    void Start () {

        FinishNum = 0;
        isWorking = false;
        isTouched = false;
        isMatched = false;
        isStay = false;
        bannerList = new List<GameObject>();
        postitionList = new List<Vector3>();
        posList = new Dictionary<string, Vector3>();
        bannerList.Add(GameObject.Find("Apple"));
        bannerList.Add(GameObject.Find("Orange"));
        bannerList.Add(GameObject.Find("Banana"));
        bannerList.Add(GameObject.Find("Peach"));

        // These positions are read before showBanners moves anything, so they keep the first
        // layout that the shuffle draws from.
        postitionList.Add(GameObject.Find("Apple").transform.position);
        postitionList.Add(GameObject.Find("Orange").transform.position);
        postitionList.Add(GameObject.Find("Banana").transform.position);
        postitionList.Add(GameObject.Find("Peach").transform.position);
        Messenger.AddListener("FruitMatch_4", FruitMatch);
        AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioSource>();
        StartCoroutine(game_start());
    }

    #region Game Logic Control
    /// <summary>
    /// Counts matches: counts below three return at once, a count of three does nothing more, and
    /// the fourth starts game_end.
    /// </summary>
    private void FruitMatch()
    {
        Debug.Log("FruitMatch");
        FinishNum++;

        if (FinishNum < 3)
        {
            return;
        }
        else if(FinishNum == 4)
        {
            StartCoroutine(game_end());
        }
       
    }
    void OnDestroy()
    {
        // Unsubscribes so the messenger no longer calls FruitMatch on a destroyed instance.
        Messenger.RemoveListener("FruitMatch_4", FruitMatch);
    }

    IEnumerator game_end()
    {
        // The name is stored before the Loading scene is requested.
        CommonData.curGameName = "Main_Scene";
        LevelSceneHelper.LoadScene("Loading", true);
        yield return null;
    }

    IEnumerator game_start()
    {
        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene2/scene_3_begin.mp3");
        AudioPlayer.clip = _game_audio;
        AudioPlayer.Play();
        
        StartCoroutine( showBanners());
        yield return null;
    }

    IEnumerator showBanners()
    {
        // Rotates the layout by a random offset from 0 to 3. With index 2, Apple goes to Banana's
        // first spot, Orange to Peach's, Banana to Apple's and Peach to Orange's, while 0 leaves
        // all in place.
        int index = UnityEngine.Random.Range(0, 4);
        for (int i = 0; i < postitionList.Count; i++)
        {
            // Dictionary.Add throws on a duplicate key, so this loop can run only once after Start
            // creates posList.
            posList.Add(bannerList[i].name, postitionList[index]);
            bannerList[i].transform.position = postitionList[index];
            index = (index + 1) % 4;
        }
        yield return null;
    }
    #endregion
    // Update is called once per frame
    void Update () {
        if(!isWorking)
        {
            // 方块手势处理
            if (Input.GetMouseButtonDown(0))
            {
                isTouched = true;
            }
            // On release the fruit goes back to sorting order 0. Unless it is matched, it moves
            // home to its posList spot over half a second, and a wrong-answer clip plays first if
            // isStay was set.
            if (Input.GetMouseButtonUp(0))
            {
                isTouched = false;
                if (_objectMove != null)
                {
                    _objectMove.GetComponent<SpriteRenderer>().sortingOrder = 0;
                    if (!isMatched)
                    {
                        if (isStay)
                        {
                            isStay = false;
                            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene3/wrong.mp3");
                            AudioPlayer.clip = _game_audio;
                            AudioPlayer.Play();
                        }
                        // Names are tested with Contains, so any object whose name holds a fruit
                        // word returns to that fruit's spot.
                        if (_objectMove.name.Contains("Apple"))
                        {
                            iTween.MoveTo(_objectMove, posList["Apple"], 0.5f);
                        }
                        else if (_objectMove.name.Contains("Peach"))
                        {
                            iTween.MoveTo(_objectMove, posList["Peach"], 0.5f);
                        }
                        else if (_objectMove.name.Contains("Banana"))
                        {
                            iTween.MoveTo(_objectMove, posList["Banana"], 0.5f);
                        }
                        else if (_objectMove.name.Contains("Orange"))
                        {
                            iTween.MoveTo(_objectMove, posList["Orange"], 0.5f);
                        }
                    }
                    
                    _objectMove = null;
                }
            }

            if (isTouched && !isMatched)
            {
                // Checks every collider under the cursor. The loop never stops early, so the last
                // fruit in the array becomes the dragged object.
                Collider2D[] rayHit = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                if (rayHit.Length > 0)
                {
                    foreach (Collider2D c2D in rayHit)
                    {
                        if (c2D.gameObject.name.Contains("Apple"))
                        {
                            // Clearing isTouched stops later frames from picking again while the
                            // button is held, and sortingOrder 10 draws the fruit above the
                            // others.
                            isTouched = false;
                            _objectMove = c2D.gameObject;
                            _org_pos = c2D.gameObject.transform.position;
                            c2D.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
                           
                        }
                        else if (c2D.gameObject.name.Contains("Orange"))
                        {
                            isTouched = false;
                            _objectMove = c2D.gameObject;
                            _org_pos = c2D.gameObject.transform.position;
                            c2D.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        }
                        else if (c2D.gameObject.name.Contains("Banana"))
                        {
                            isTouched = false;
                            _objectMove = c2D.gameObject;
                            _org_pos = c2D.gameObject.transform.position;
                            c2D.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 10;

                        }
                        else if (c2D.gameObject.name.Contains("Peach"))
                        {
                            isTouched = false;
                            _objectMove = c2D.gameObject;
                            _org_pos = c2D.gameObject.transform.position;
                            c2D.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 10;

                        }

                    }
                }
            }

            if (!isMatched)
            {
                // The far clip distance is used as the screen point's depth, so ScreenToWorldPoint
                // puts the fruit at that distance from the camera while it follows the cursor.
                if (_objectMove != null)
                    _objectMove.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0, 0, Camera.main.farClipPlane));
            }
        }

    }
}
