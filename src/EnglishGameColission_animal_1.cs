/*
 * Handles an animal being dropped onto this zone. Start reads the AnimalType parameter, and
 * OnTriggerEnter2D compares each entering collider's object name against it. The first match sets
 * isFinished and raises the static isStay and isMatched flags on english_level2_scene_3, then runs
 * MatchFruit. MatchFruit snaps the animal beside the zone, plays sounds and an animation,
 * broadcasts AnimalMatch and lowers both flags when the animal's clip ends. The stay and exit
 * callbacks keep isStay following any overlap in the meantime.
 */
using UnityEngine;
using System.Collections;

public class EnglishGameColission_animal_1 : ILMonoBehaviour
{
    bool isFinished;
    string FruitName = null;
    AudioClip _game_audio;
    AudioSource AudioPlayer = null;
    void Start()
    {
        // With AnimalType missing or empty, FruitName is empty, and string.Contains("") is true,
        // so every entering collider would count as a match.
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
        // Turning off the animal's circle collider stops it from raising further trigger events
        // while it settles into place.
        _obj.GetComponent<CircleCollider2D>().enabled = false;
        yield return new WaitForSeconds(0.5f);
        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_5/put.mp3");
        AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        _obj.GetComponent<DragonBones.UnityArmatureComponent>().animation.Play("5", -1);
        Messenger<string>.Broadcast("AnimalMatch", _obj.name);
        // If FruitName names none of the four animals, _game_audio still holds put.mp3, and the
        // wait below uses that clip's length.
        if (FruitName.Contains("cat"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/level2_cat.mp3");
            AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        }
        else if(FruitName.Contains("pig"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/level2_pig.mp3");
            AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        }
        else if (FruitName.Contains("dog"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/level2_dog.mp3");
            AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        }
        else if (FruitName.Contains("duck"))
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/level2_duck.mp3");
            AudioSource.PlayClipAtPoint(_game_audio, new Vector3(0, 0, -10));
        }
        // Both flags stay raised until the animal's word has finished playing.
        yield return new WaitForSeconds(_game_audio.length);
        english_level2_scene_3.isMatched = false;
        english_level2_scene_3.isStay = false;
        yield return null;
    }
    void OnTriggerEnter2D(Collider2D c)
    {

        Debug.Log(c.GetComponent<Collider2D>().transform.name + "OnTriggerEnter2D");
        if (c.GetComponent<Collider2D>().transform.name.Contains(FruitName))
        {
            // isFinished lets each zone accept only one matching animal in its lifetime.
            if (!isFinished)
            {
                isFinished = true;
                english_level2_scene_3.isStay = true;
                english_level2_scene_3.isMatched = true;
                StartCoroutine(MatchFruit(c.GetComponent<Collider2D>().gameObject));
            }
        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        english_level2_scene_3.isStay = true;
    }
    void OnTriggerExit2D(Collider2D collision)
    {
        english_level2_scene_3.isStay = false;
    }
}
