using UnityEngine;
using System.Collections;
using DG.Tweening;
using LitJson;

/// <summary>
/// Scene-4 variant: the touching object flies and shrinks onto this fruit, the word plays on the
/// shared AudioPlayer, then this fruit hides itself.
/// </summary>
public class EnglishGameColission_Fruit_1 : ILMonoBehaviour
{

    bool isFinished;
    string FruitName;
    AudioClip _game_audio;
    AudioSource AudioPlayer;
    // Use this for initialization
    void Start()
    {
        FruitName = GetStringParam("FruitType", string.Empty);
        isFinished = false;
        // Requires a scene object named AudioPlayer that has an AudioSource.
        AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioSource>();
    }
    // Update is called once per frame
    void Update()
    {
    }
    IEnumerator MatchFruit(GameObject _obj)
    {

        // Here the other object moves onto this one and shrinks to half size. Only its
        // BoxCollider2D is disabled; this fruit's collider stays on.
        iTween.MoveTo(_obj, iTween.Hash("position", this.gameObject.transform.position, "easeType", iTween.EaseType.linear, "time", 0.5f));
        iTween.ScaleTo(_obj, iTween.Hash("scale", new Vector3(0.5f,0.5f,0.5f), "easeType", iTween.EaseType.linear, "time", 0.5f));
        _obj.GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        // Scale zero hides the fruit while this object stays active, because deactivating it would
        // stop the running coroutine.
        this.gameObject.transform.localScale = Vector3.zero;
        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_audio/english_level1_touched_3.mp3");
        AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        yield return new WaitForSeconds(_game_audio.length);
        if (FruitName.Contains("Apple"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene3/Apple.mp3");
            // Plays through the shared source, so a new word replaces the previous clip instead of
            // overlapping it.
            AudioPlayer.clip = _game_audio;
            AudioPlayer.Play();

        }
        else if (FruitName.Contains("Orange"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene3/Orange.mp3");
            AudioPlayer.clip = _game_audio;
            AudioPlayer.Play();
        }
        else if (FruitName.Contains("Peach"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene3/Peach.mp3");
            AudioPlayer.clip = _game_audio;
            AudioPlayer.Play();
        }
        else if (FruitName.Contains("Banana"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene3/Banana.mp3");
            AudioPlayer.clip = _game_audio;
            AudioPlayer.Play();
        }
        Debug.Log("time is" + _game_audio.length);
        yield return new WaitForSeconds(_game_audio.length);
        // Unlike the scene-3 fruit, isMatched is cleared before FruitMatch_4 is broadcast.
        English_Level1_Scene_4.isMatched = false;
        Messenger.Broadcast("FruitMatch_4");
        // Deactivating the object ends this coroutine, so the final yield does not resume.
        this.gameObject.SetActive(false);
        yield return null;

    }
    void OnTriggerEnter2D(Collider2D c)
    {
        Debug.Log(c.GetComponent<Collider2D>().transform.name + "OnTriggerEnter2D");
        if (c.GetComponent<Collider2D>().transform.name.Contains(FruitName))
        {
            if (isFinished == false)
            {
                isFinished = true;
                English_Level1_Scene_4.isMatched = true;
                StartCoroutine(MatchFruit(c.GetComponent<Collider2D>().gameObject));
            }
        }
        else
        {
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (!collision.GetComponent<Collider2D>().transform.name.Contains(FruitName))
        {
            English_Level1_Scene_4.isStay = false;
        }
    }
    private void OnTriggerStay2D(Collider2D collision)
    {
        if (!collision.GetComponent<Collider2D>().transform.name.Contains(FruitName))
        {
            English_Level1_Scene_4.isStay = true;
        }
    }
}
