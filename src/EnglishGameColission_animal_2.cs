/*
 * Handles an animal being dropped onto this zone, reading AnimalType and comparing entering
 * collider names against it. A match raises english_level2_scene_5.isMatched and runs MatchFruit,
 * which snaps the animal into place and plays sounds and an animation. Once the animal's clip ends
 * it broadcasts AnimalMatch_2 and lowers the flag. Any collider whose name does not contain the
 * animal type plays a wrong-answer sound instead.
 */
using UnityEngine;
using System.Collections;

public class EnglishGameColission_animal_2 : ILMonoBehaviour
{
    bool isFinished;
    string FruitName = null;
    AudioClip _game_audio;
    AudioSource AudioPlayer = null;
    void Start()
    {
        FruitName = GetStringParam("AnimalType", string.Empty);
        isFinished = false;
        AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioSource>();
    }
    void Update()
    {

    }
    IEnumerator MatchFruit(GameObject _obj)
    {
        iTween.MoveTo(_obj,
                 iTween.Hash(
                     "position", gameObject.transform.position + new Vector3(0.2f, -0.3f, 0),
                     "easeType", iTween.EaseType.linear,
                     "time", 0.5f));
        // Turning off both the animal's and this zone's box colliders ends all trigger events here
        // after a match, including the wrong-answer branch below.
        _obj.GetComponent<BoxCollider2D>().enabled = false;
        gameObject.GetComponent<BoxCollider2D>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_5/put.mp3");
        AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        _obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("5", -1);
        // If no animal name matches, _game_audio still holds put.mp3, so the later wait lasts that
        // clip's length.
        if (FruitName.Contains("cat"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_5/cat_2.mp3");
            AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        }
        else if (FruitName.Contains("pig"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_5/pig_2.mp3");
            AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        }
        else if (FruitName.Contains("dog"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_5/dog_2.mp3");
            AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        }
        else if (FruitName.Contains("duck"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_5/duck_2.mp3");
            AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        }
        yield return new WaitForSeconds(_game_audio.length);
        // The broadcast carries no arguments and is sent only after the animal's clip has
        // finished.
        Messenger.Broadcast("AnimalMatch_2");
        english_level2_scene_5.isMatched = false;
        yield return null;
    }
    void OnTriggerEnter2D(Collider2D c)
    {

        Debug.Log(c.GetComponent<Collider2D>().transform.name + "OnTriggerEnter2D");
        if (c.GetComponent<Collider2D>().transform.name.Contains(FruitName))
        {
            if (!isFinished)
            {
                isFinished = true;
                english_level2_scene_5.isMatched = true;
                StartCoroutine(MatchFruit(c.GetComponent<Collider2D>().gameObject));
            }
        }
        else
        {
            // Assigning the clip to the shared scene AudioPlayer and calling Play restarts the
            // sound, so repeated wrong drops replace each other instead of overlapping.
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_5/wrong_2.mp3");
            AudioPlayer.clip = _game_audio;
            AudioPlayer.Play();
        }
    }
}
