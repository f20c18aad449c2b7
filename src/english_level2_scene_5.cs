/*
 * Runs a drag round with the same four DragonBones animals: Update picks up the animal under the
 * pointer, raises its sorting order, makes it follow the pointer and, on release, slides it back
 * with Animal_Back unless the static isMatched flag is set. Completion is counted through the
 * parameterless "AnimalMatch_2" message, and the fourth one starts GameEnd. GameEnd sets
 * CommonData.curGameName and loads the Loading scene immediately.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DragonBones;

public class english_level2_scene_5 : MonoBehaviour {

    private UnityArmatureComponent dog;
    private UnityArmatureComponent cat;
    private UnityArmatureComponent pig;
    private UnityArmatureComponent duck;

    private List<Vector3> posList;

    /// <summary>
    /// Public static and reset in Start; while true, Update ignores presses, stops moving the held
    /// animal and skips the slide back.
    /// </summary>
    public static bool isMatched;
    private bool isTouched;
    private UnityArmatureComponent target;
    private bool working;
    private Vector3 org_pos;

    private int finishNum;


	// Use this for initialization
	void Start () {

        finishNum = 0;
        isTouched = false;
        isMatched = false;
        working = false;
        posList = new List<Vector3>();

        // Subscribed before the animals are looked up and removed in OnDestroy; the message
        // carries no name, so only the count matters here.
        Messenger.AddListener("AnimalMatch_2", AnimalMatch);
        dog = GameObject.Find("dog").GetComponent<UnityArmatureComponent>();
        cat = GameObject.Find("cat").GetComponent<UnityArmatureComponent>();
        pig = GameObject.Find("pig").GetComponent<UnityArmatureComponent>();
        duck = GameObject.Find("duck").GetComponent<UnityArmatureComponent>();


        posList.Add(dog.gameObject.transform.position);
        posList.Add(cat.gameObject.transform.position);
        posList.Add(duck.gameObject.transform.position);
        posList.Add(pig.gameObject.transform.position);
    }

    void OnDestroy()
    {
        Messenger.RemoveListener("AnimalMatch_2", AnimalMatch);
    }

    private void AnimalMatch()
    {
        // Every message counts, so four of them end the round whichever animals they came from.
        finishNum++;
        if (finishNum == 4)
        {
            StartCoroutine(GameEnd());
        }
    }

    IEnumerator GameEnd()
    {
        Debug.Log("it is end");
        // Both calls happen at once with no waiting, unlike the three-second delay in the scene 3
        // version.
        CommonData.curGameName = "Main_Scene";
        LevelSceneHelper.LoadScene("Loading", true);

        yield return null;
    }

    private IEnumerator Animal_Back(UnityArmatureComponent _obj)
    {
        // org_pos is read when the coroutine starts, before Update clears target, so the tween
        // uses the pick-up position.
        iTween.MoveTo(_obj.gameObject, iTween.Hash("position", org_pos, "easeType", iTween.EaseType.linear, "time", 0.5f));

        yield return new WaitForSeconds(0.4f);
        // Plays "5" at 0.4 s, 0.1 s before the 0.5 s tween finishes.
        _obj.animation.Play("5", -1);

        yield return null;
    }
  
	// Update is called once per frame
	void Update () {


        if (Input.GetMouseButtonDown(0))
        {
            isTouched = true;
        }

        if (Input.GetMouseButtonUp(0))
        {
            isTouched = false;
            if (target != null)
            {
                if (!isMatched)
                {
                    StartCoroutine(Animal_Back(target));
                }
                // The sorting order drops back to 1 on every release, matched or not, after being
                // raised to 50 during the drag.
                target.sortingOrder = 1;
                target = null;
            }
        }

        if (isTouched && !isMatched)
        {
            // All colliders under the pointer are checked, and name substrings decide which animal
            // is meant.
            Collider2D[] c = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (c.Length > 0)
            {
                foreach (Collider2D collider in c)
                {
                    // Clearing isTouched on a pick limits each press to one animal, the first
                    // matching collider found.
                    if (isTouched && !working)
                    {
                        if (collider.gameObject.name.Contains("pig"))
                        {
                            isTouched = false;
                            target = pig;
                            pig.animation.Play("6", -1);
                            org_pos = target.gameObject.transform.position;
                            // Sorting order 50 draws the held animal in front of the others while
                            // it is dragged.
                            pig.sortingOrder = 50;

                        }
                        else if (collider.gameObject.name.Contains("dog"))
                        {
                            isTouched = false;
                            dog.animation.Play("6", -1);
                            target = dog;
                            org_pos = target.gameObject.transform.position;
                             dog.sortingOrder = 50;
                        }
                        else if (collider.gameObject.name.Contains("cat"))
                        {
                            isTouched = false;
                            cat.animation.Play("6", -1);
                            target = cat;
                            org_pos = target.gameObject.transform.position;
                             cat.sortingOrder =50;
                        }
                        else if (collider.gameObject.name.Contains("duck"))
                        {
                            isTouched = false;
                            duck.animation.Play("6", -1);
                            target = duck;
                            org_pos = target.gameObject.transform.position;
                            duck.sortingOrder = 50;
                        }
                    }
                }
            }
        }

        if (!isMatched && target != null)
        {
            // The farClipPlane offset sets the depth of the converted point, and the held animal
            // follows the pointer each frame until release.
            target.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0.0f, 0.0f, Camera.main.farClipPlane));
        }
    }
}
