using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using LitJson;

/// <summary>
/// When a collider whose name contains this fruit's FruitType touches it, the fruit flies onto that
/// object. It then plays a chime and the fruit word, removes the matching cart and broadcasts
/// FruitMatch.
/// </summary>
public class EnglishGameColission_Fruit : ILMonoBehaviour
{
    bool isFinished;
    string FruitName;
    AudioClip _game_audio;
    // Use this for initialization
    void Start()
    {
        FruitName = GetStringParam("FruitType", string.Empty);
        isFinished = false;
    }

    // Update is called once per frame
    void Update()
    {
    }
    IEnumerator MatchFruit(GameObject _obj)
    {
        iTween.MoveTo(this.gameObject, iTween.Hash("position", _obj.transform.position, "easeType", iTween.EaseType.linear, "time", 0.5f));
        // Both colliders are disabled before the tween ends, so no further triggers fire during
        // the move.
        this.gameObject.GetComponent<CircleCollider2D>().enabled = false;
        _obj.GetComponent<CircleCollider2D>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        _obj.SetActive(false);
        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_audio/english_level1_touched_2.mp3");
        AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        // Each wait lasts the clip length so the word starts after the chime. If no fruit name
        // matches, _game_audio still holds the chime and its length is waited again.
        yield return new WaitForSeconds(_game_audio.length);
        // Checked in the order Apple, Orange, Peach, Banana; the first substring match wins.
        if (FruitName.Contains("Apple"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene2/apple.mp3");
            AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));

        }
        else if (FruitName.Contains("Orange"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene2/orange.mp3");
            AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        }
        else if (FruitName.Contains("Peach"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene2/peach.mp3");
            AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        }
        else if (FruitName.Contains("Banana"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene2/banana.mp3");
            AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        }
        yield return new WaitForSeconds(_game_audio.length);
        if (FruitName.Contains("Apple"))
        {
            // The cart position is stored in tuichePos before the cart is destroyed; both Find
            // calls need an object with that exact name.
            English_Level1_Scene_3.tuichePos = GameObject.Find("tuiche_apple").transform.position;
            Destroy(GameObject.Find("tuiche_apple"));

        }
        else if (FruitName.Contains("Orange"))
        {
            English_Level1_Scene_3.tuichePos = GameObject.Find("tuiche_orange").transform.position;
            Destroy(GameObject.Find("tuiche_orange"));
        }
        else if (FruitName.Contains("Peach"))
        {
            English_Level1_Scene_3.tuichePos = GameObject.Find("tuiche_peach").transform.position;
            Destroy(GameObject.Find("tuiche_peach"));
        }
        else if (FruitName.Contains("Banana"))
        {
            English_Level1_Scene_3.tuichePos = GameObject.Find("tuiche_banana").transform.position;
            Destroy( GameObject.Find("tuiche_banana"));
        }
        // isMatched is cleared after the broadcast, so listeners still see it as true.
        Messenger.Broadcast("FruitMatch");
        English_Level1_Scene_3.isMatched = false;
        yield return null;
    }
    void OnTriggerEnter2D(Collider2D c)
    {
        if (c.GetComponent<Collider2D>().transform.name.Contains(FruitName))
        {
            if(isFinished==false)
            {
                // isFinished makes the match run once, even if several matching colliders enter.
                isFinished = true;
                English_Level1_Scene_3.isMatched = true;
                    StartCoroutine(MatchFruit(c.GetComponent<Collider2D>().gameObject));
            }
        }
    }
   private void OnTriggerExit2D(Collider2D collision)
    {
        // isStay tracks only non-matching colliders. Any such exit clears it, even if another one
        // still overlaps.
        if (!collision.GetComponent<Collider2D>().transform.name.Contains(FruitName))
        {
           English_Level1_Scene_3.isStay = false;
        }
    }
   private void OnTriggerStay2D(Collider2D collision)
   {
       if (!collision.GetComponent<Collider2D>().transform.name.Contains(FruitName))
       {
          English_Level1_Scene_3.isStay = true;
       }
   }
}
