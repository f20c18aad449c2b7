/*
 * Runs one fruit tree: tapping a fruit sends it into the basket while a voice clip plays, and the
 * tree is finished after five fruits. Update turns mouse presses into taps and starts MoveToBasket
 * on the first overlapping "fruit" collider. IsWorking blocks new taps until that fruit lands.
 * FinishNum and offset carry the count and the tilt direction from one fruit to the next. When a
 * tree is finished, the static English_Level1_Scene_2.FinishObject decides whether the next tree
 * in the cycle spawns; this object is destroyed either way.
 */
using UnityEngine;
using System.Collections;

public class EnglishGameControl_1_1 : ILMonoBehaviour
{
    GameObject FruitTarget = null;
    string FruitName = null;
    /// <summary>
    /// Set on mouse-down and cleared on mouse-up or once a tap is handled. A press made while
    /// IsWorking is set waits, and it fires when the fruit lands if the button is still held.
    /// </summary>
    bool IsTouched = false;
    bool IsWorking = false;
    /// <summary>
    /// Number of fruits already placed on this tree, so it is 0 while the first fruit flies.
    /// </summary>
    int FinishNum = 0;
    GameObject BasketObject;
    AudioClip _game_audio;
    AudioSource AudioPlayer = null;
    void Awake()
    {
        IsWorking = false;
        IsTouched = false;
        FinishNum = 0;
        // The sign of offset flips after every fruit, so basket tilts alternate direction.
        offset = -1;
        BasketObject = gameObject.transform.Find("basket").gameObject;
    }
    void Start()
    {
        FruitName = GetStringParam("FruitType", string.Empty);
        Debug.Log(FruitName);
        AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioSource>();
        
    }
    int offset;
    IEnumerator MoveToBasket(GameObject _obj)
    {
        _obj.GetComponent<SpriteRenderer>().sortingOrder = 3;
        // A fruit in the basket can no longer be picked.
        _obj.GetComponent<Collider2D>().enabled = false;
        IsWorking = true;
        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_audio/english_level1_touched_1.mp3");
        AudioPlayer.clip = _game_audio;
        AudioPlayer.Play();
        yield return new WaitForSeconds(_game_audio.length);
        // The first fruit of a tree plays the lower clip of its pair (au_8 for Apple). Every later
        // fruit plays the next one (au_9).
        if (FinishNum == 0)
        {
            if (FruitName.Contains("Apple"))
            {
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene1/au_8.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
            }
            else if (FruitName.Contains("Banana"))
            {
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene1/au_10.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
            }
            else if (FruitName.Contains("Orange"))
            {
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene1/au_12.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
            }
            else if (FruitName.Contains("Peach"))
            {
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene1/au_14.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
            }
        }
        else
        {
            if (FruitName.Contains("Apple"))
            {
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene1/au_9.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
            }
            else if (FruitName.Contains("Banana"))
            {
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene1/au_11.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
            }
            else if (FruitName.Contains("Orange"))
            {
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene1/au_13.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
            }
            else if (FruitName.Contains("Peach"))
            {
                _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene1/au_15.mp3");
                AudioPlayer.clip = _game_audio;
                AudioPlayer.Play();
            }
        }
        // The fruit's move and tilt both last exactly as long as the spoken clip, so they finish
        // with the voice. If FruitType matches no fruit, the touched sound's length is used.
        iTween.MoveTo(_obj,
                         iTween.Hash(
                             "position", BasketObject.transform.position,
                             "easeType", iTween.EaseType.linear,
                             "time", _game_audio.length));

        // Tilt is 15 * FinishNum * offset. Because offset starts at -1 and flips after each fruit,
        // the five fruits get 0, 15, -30, 45 and -60 degrees.
        iTween.RotateTo(_obj,
                      iTween.Hash(
                          "x", 0,
                          "y", 0,
                          "z", 15 * FinishNum * offset,
                          "easeType", iTween.EaseType.linear,
                          "time", _game_audio.length));

        yield return new WaitForSeconds(_game_audio.length);
        // IsWorking clears before the finish check, so taps are accepted again during the
        // half-second pause after the fifth fruit.
        IsWorking = false;
        if (FinishNum == 4)
        {
            yield return new WaitForSeconds(0.5f);
            
            // FinishObject counts finished trees, starting from 0. Each of the first three
            // finished trees spawns the next tree in the cycle Apple, Banana, Orange, Peach,
            // Apple. The fourth only raises the count to 4, which English_Level1_Scene_2.Update
            // watches to end the level.
            if (English_Level1_Scene_2.FinishObject < 3)
            {
                English_Level1_Scene_2.FinishObject++;
                if (FruitName.Contains("Apple"))
                {
                    // The banana tree uses (-0.4, 0.6, 0), the same spot English_Level1_Scene_2
                    // uses when it spawns a banana tree first.
                    Instantiate(ResourcesUtil.Load<GameObject>("Prefabs/scene2_tree_banana.prefabs"), new Vector3(-0.4f, 0.6f, 0f), Quaternion.identity);
                    Destroy(gameObject);
                }
                else if (FruitName.Contains("Banana"))
                {
                    Instantiate(ResourcesUtil.Load<GameObject>("Prefabs/scene2_tree_orange.prefabs"), new Vector3(0f, 1f, 0f), Quaternion.identity);
                    Destroy(gameObject);
                }
                else if (FruitName.Contains("Orange"))
                {
                    Instantiate(ResourcesUtil.Load<GameObject>("Prefabs/scene2_tree_peach.prefabs"), new Vector3(0f, 1f, 0f), Quaternion.identity);
                    Destroy(gameObject);
                }
                else if (FruitName.Contains("Peach"))
                {
                    Instantiate(ResourcesUtil.Load<GameObject>("Prefabs/scene2_tree_apple.prefabs"), new Vector3(0f, 1f, 0f), Quaternion.identity);
                    Destroy(gameObject);
                }
            }
            else
            {
                English_Level1_Scene_2.FinishObject++;
                Destroy(gameObject);
            }
        }
        else
        {
            // Only fruits that do not finish the tree advance the count and flip the tilt sign.
            FinishNum++;
            offset = -offset;
        }
        yield return null;
    }
    void Update()
    {
        if(Input.GetMouseButtonDown(0))
        {
            IsTouched = true;
        }
        else if (Input.GetMouseButtonUp(0))
        {
            IsTouched = false;
        }
        if (IsTouched&&!IsWorking)
        {
            // The tap is used up at once, so one press sends at most one fruit.
            IsTouched = false;
            // Only the first overlapping collider whose name contains "fruit" flies.
            Collider2D[] colliders=Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (colliders.Length > 0)
            {
                foreach (var item in colliders)
                {
                    if (item.gameObject.name.Contains("fruit"))
                    {
                        StartCoroutine(MoveToBasket(item.gameObject));
                        break;
                    }
                }
            }
        }
    }
}
