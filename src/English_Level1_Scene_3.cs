using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs a drag-and-drop fruit level with carts. Start collects the four carts, the four fruits, the
/// four tips and two slot positions, and subscribes to FruitMatch. It picks a random start index
/// and runs game_start, which hides the tips, plays the intro and then moves the next two carts
/// with their fruits into the slots. Update lets the player drag a fruit. The static isMatched and
/// isStay flags decide whether a dropped fruit springs back and whether the wrong sound plays. Each
/// FruitMatch message counts a match and brings another cart to tuichePos.
/// </summary>
public class English_Level1_Scene_3 : MonoBehaviour
{
    List<GameObject> TuicheList;
    List<GameObject> FruitList;
    List<Vector3> PosList;
    List<GameObject> TipList;
    Vector3 lanbetroPos;
    AudioSource AudioPlayer = null;
    AudioClip _game_audio;
    int tuicheIndex;
    bool isWorking;
    bool isTouched;
    GameObject _objectMove;
    Vector3 _org_pos;
    /// <summary>
    /// Nothing in this class sets isMatched true. While it is true, dragging stops and a dropped
    /// fruit stays where it is.
    /// </summary>
    public static bool isMatched;
    /// <summary>
    /// Read on drop: while true, a fruit released without a match plays the wrong sound.
    /// </summary>
    public static bool isStay;
    public static Vector3 tuichePos;
    int FinishNum;
    void Start()
    {
        FinishNum = 0;
        isWorking = false;
        isTouched = false;
        isStay = false;
        tuicheIndex = 0;
        isMatched = false;
        TuicheList = new List<GameObject>();
        TipList  = new List<GameObject>();
        FruitList = new List<GameObject>();
        TuicheList.Add(GameObject.Find("tuiche_apple"));
        TuicheList.Add(GameObject.Find("tuiche_peach"));
        TuicheList.Add(GameObject.Find("tuiche_orange"));
        TuicheList.Add(GameObject.Find("tuiche_banana"));
        FruitList.Add(GameObject.Find("apple"));
        FruitList.Add(GameObject.Find("peach"));
        FruitList.Add(GameObject.Find("orange"));
        FruitList.Add(GameObject.Find("banana"));
        TipList.Add(GameObject.Find("Apple_1"));
        TipList.Add(GameObject.Find("Banana_1"));
        TipList.Add(GameObject.Find("Peach_1"));
        TipList.Add(GameObject.Find("Orange_1"));
        PosList = new List<Vector3>();
        PosList.Add(GameObject.Find("position_1").transform.position);
        PosList.Add(GameObject.Find("position_2").transform.position);
        Messenger.AddListener("FruitMatch", FruitMatch);
        lanbetroPos = GameObject.Find("position_3").transform.position;
        AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioSource>();
        // Random.Range with ints excludes 4, so tuicheIndex starts at 0 to 3. showTuiChe advances
        // it before use.
        tuicheIndex = Random.Range(0, 4);
        StartCoroutine(game_start());
    }
    void OnDestroy()
    {
        Messenger.RemoveListener("FruitMatch", FruitMatch);
    }
    /// <summary>
    /// Listener for the FruitMatch message. It clears any dragged object so Update stops moving it.
    /// </summary>
    void FruitMatch()
    {
        _objectMove = null;
        FinishNum++;
        // Matches one and two bring in a new cart. The third match takes neither branch, and the
        // scene loads on the fourth.
        if (FinishNum < 3)
        {
            // The pre-increment and modulo wrap the index: 3 becomes 0, so the carts cycle apple,
            // peach, orange, banana.
            tuicheIndex = (++tuicheIndex) % 4;
            // The next cart glides to tuichePos over one second, with its fruit offset by (-0.2,
            // 0.2).
            iTween.MoveTo(TuicheList[tuicheIndex], 
            iTween.Hash("position", tuichePos, "easeType", iTween.EaseType.linear, "time", 1f));
            iTween.MoveTo(FruitList[tuicheIndex],
            iTween.Hash("position", tuichePos+new Vector3(-0.2f,0.2f,0), "easeType", iTween.EaseType.linear, "time", 1f));
        }
        else if (FinishNum == 4)
        {
            StartCoroutine(game_end());
        }
    }
    IEnumerator game_end()
    {
        Debug.Log("it is end");
        // Loading the next scene is the whole ending; there is no closing clip.
        LevelSceneHelper.LoadScene("english_level1_scene_3", true);
        yield return null;
    }
    IEnumerator game_start()
    {
        for (int i = 0; i < TipList.Count; i++ )
        {
            TipList[i].SetActive(false);
        }
        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene2/scene2_begin.mp3");
        AudioPlayer.clip = _game_audio;
        AudioPlayer.Play();
        yield return new WaitForSeconds(_game_audio.length);
        // Tips and carts start only after the intro clip has finished.
        StartCoroutine(showTips());
        StartCoroutine(showTuiChe());
        yield return null;
    }
    IEnumerator showTips()
    {
        for (int i = 0; i < TipList.Count; i++)
        {
            TipList[i].SetActive(true);
        }
        yield return new WaitForSeconds(1f);
    }
    
    IEnumerator showTuiChe()
    {
        // Two advances place consecutive carts in the slots: with a start index of 3, apple (0)
        // goes to position_1 and peach (1) to position_2.
        tuicheIndex = (++tuicheIndex) % 4;
        iTween.MoveTo(TuicheList[tuicheIndex], 
            iTween.Hash("position", PosList[0], "easeType", iTween.EaseType.linear, "time", 1f));
        iTween.MoveTo(FruitList[tuicheIndex],
            iTween.Hash("position", PosList[0] + new Vector3(-0.2f, 0.2f, 0), "easeType", iTween.EaseType.linear, "time", 1f));
        tuicheIndex = (++tuicheIndex) % 4;
        iTween.MoveTo(TuicheList[tuicheIndex], 
            iTween.Hash("position", PosList[1], "easeType", iTween.EaseType.linear, "time", 1f));
        iTween.MoveTo(FruitList[tuicheIndex],
            iTween.Hash("position", PosList[1] + new Vector3(-0.2f, 0.2f, 0), "easeType", iTween.EaseType.linear, "time", 1f));
        yield return new WaitForSeconds(2f);
        yield return null;
    }
    void Update()
    {
        if(!isWorking)
        {
            if (Input.GetMouseButtonDown(0))
            {
                isTouched = true;
            }
            if (Input.GetMouseButtonUp(0))
            {
                isTouched = false;
                // A drop puts the fruit back at sorting order 0, whatever order it had before
                // being picked.
                if (_objectMove != null) 
                {
                    _objectMove.GetComponent<SpriteRenderer>().sortingOrder = 0;
                    if(!isMatched)
                    {
                        // Without a match the fruit tweens back to where it was picked up, over
                        // half a second.
                        iTween.MoveTo(_objectMove, _org_pos, 0.5f);
                        if(isStay)
                        {
                            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene2/wrong.mp3");
                            AudioPlayer.clip = _game_audio;
                            AudioPlayer.Play();
                        }
                    }
                    _objectMove = null;
                }
            }
            // Picking is blocked while isMatched is true, and the else branch below drops the
            // press.
            if (isTouched&&!isMatched)
            {
                Collider2D[] colliders = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
                if (colliders.Length > 0)
                {
                    // There is no break, so when several fruits overlap the tap, the last match in
                    // the array becomes the dragged object. Every match is still raised to order
                    // 10.
                    foreach (var item in colliders)
                    {
                        if (item.gameObject.name.Contains("apple"))
                        {
                            isTouched = false;
                            _objectMove = item.gameObject;
                            _org_pos = item.gameObject.transform.position;
                            item.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        }
                        else if (item.gameObject.name.Contains("orange"))
                        {
                            isTouched = false;
                            _objectMove = item.gameObject;
                            _org_pos = item.gameObject.transform.position;
                            item.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        }
                        else if (item.gameObject.name.Contains("banana"))
                        {
                            isTouched = false;
                            _objectMove = item.gameObject;
                            _org_pos = item.gameObject.transform.position;
                            item.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        }
                        else if (item.gameObject.name.Contains("peach"))
                        {
                            isTouched = false;
                            _objectMove = item.gameObject;
                            _org_pos = item.gameObject.transform.position;
                            item.gameObject.GetComponent<SpriteRenderer>().sortingOrder = 10;
                        }
                    }

                }
            }
            else
            {
                isTouched = false;
            }
            if (!isMatched)
            {
                if (_objectMove != null)
                {
                    // Adding farClipPlane as the z value gives ScreenToWorldPoint a depth, so the
                    // fruit follows the pointer at the far clip distance from the camera.
                    _objectMove.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0f, 0f, Camera.main.farClipPlane));
                }
            }
        }
    }
}
