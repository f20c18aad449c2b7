/*
 * Runs the fruit-tree level. Awake zeroes the shared FinishObject counter and hides the four
 * baskets. Start spawns one random tree prefab and plays the intro clip. Each
 * EnglishGameControl_1_1 tree raises FinishObject when it is finished and may spawn the next tree.
 * Update polls the counter and, at 4, shows the baskets, plays the ending clip and loads the next
 * scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class English_Level1_Scene_2 : MonoBehaviour {
    AudioSource AudioPlayer = null;
    AudioClip _game_audio;
    /// <summary>
    /// Raised by each finished tree, and pushed to 5 by Update once the ending starts.
    /// </summary>
    public static int FinishObject;
    List<GameObject> BasketList;
	// Use this for initialization
	void Awake () {
        FinishObject = 0;
        BasketList = new List<GameObject>();
        BasketList.Add(GameObject.Find("Basket_1"));
        BasketList.Add(GameObject.Find("Basket_2"));
        BasketList.Add(GameObject.Find("Basket_3"));
        BasketList.Add(GameObject.Find("Basket_4"));
        for (int i = 0; i < BasketList.Count;i++ )
        {
            // Each basket is hidden until game_end shows them all again.
            BasketList[i].SetActive(false);
        }
	}
	void Start () {
        // With int arguments the upper bound is excluded, so showIndex is 1 to 4 and exactly one
        // branch runs.
        int showIndex = UnityEngine.Random.RandomRange(1, 5);
        AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioSource>();
        if (showIndex == 1)
        {
            Instantiate(ResourcesUtil.Load<GameObject>("Prefabs/scene2_tree_banana.prefabs"), new Vector3(-0.4f, 0.6f, 0f), Quaternion.identity);
        }
        else if (showIndex == 2)
        {
            Instantiate(ResourcesUtil.Load<GameObject>("Prefabs/scene2_tree_orange.prefabs"), new Vector3(0f, 1f, 0f), Quaternion.identity);
        }
        else if (showIndex == 3)
        {
            Instantiate(ResourcesUtil.Load<GameObject>("Prefabs/scene2_tree_peach.prefabs"), new Vector3(0f, 1f, 0f), Quaternion.identity);
        }
        else if (showIndex == 4)
        {
            Instantiate(ResourcesUtil.Load<GameObject>("Prefabs/scene2_tree_apple.prefabs"), new Vector3(0f, 1f, 0f), Quaternion.identity);
        }
        StartCoroutine(game_start());
	}
    IEnumerator game_start()
    {
        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_scene1/au_7.mp3");
        AudioPlayer.clip = _game_audio;
        AudioPlayer.Play();
        yield return new WaitForSeconds(_game_audio.length);
    }
    IEnumerator game_end()
    {
        for (int i = 0; i < BasketList.Count; i++)
        {
            BasketList[i].SetActive(true);
        }
        _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level1_audio/english_level1_gameend1.mp3");
        AudioPlayer.clip = _game_audio;
        AudioPlayer.Play();
        // An extra second after the ending clip comes before the scene change.
        yield return new WaitForSeconds(_game_audio.length+1);
        LevelSceneHelper.LoadScene("english_level1_scene_2", true);
        yield return null;
    }
    // Update is called once per frame
    void Update () {
	    if (English_Level1_Scene_2.FinishObject == 4)
        {
            // Raising the count from 4 to 5 makes the check false on the next frame, so game_end
            // starts only once.
            FinishObject++;
            StartCoroutine(game_end());
        }
	}
}
