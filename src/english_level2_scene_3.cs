/*
 * Runs a drag-and-match round in which four DragonBones animals (dog, cat, pig, duck) are dragged
 * toward four cages named longzi_*. Start caches the scene objects, records their starting
 * positions, rotates animals and cages to new slots with showLongZi, and subscribes AnimalMatch to
 * the "AnimalMatch" message. Update turns mouse input into picking one animal, making it follow
 * the pointer and, on release, sliding it back with Animal_Back unless the static isMatched flag
 * is set. Each "AnimalMatch" message swaps a cage's longzi_2 child for its longzi_3 child, and the
 * fourth message starts GameEnd, which loads the next scene after three seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DragonBones;

public class english_level2_scene_3 : MonoBehaviour
{
    private UnityArmatureComponent dog;
    private UnityArmatureComponent cat;
    private UnityArmatureComponent pig;
    private UnityArmatureComponent duck;
    /// <summary>
    /// Animal currently picked up and following the pointer; null when nothing is held, and cleared
    /// again on mouse release.
    /// </summary>
    private UnityArmatureComponent target;
    private AudioClip _game_audio;
    private bool isTouched;

    private Vector3 animalPos;

    private int chooseVoice;

    private AudioSource AudioPlayer;

    private int finishIndex;

    private string targetName;

    private bool audioWorking;

    private bool working;

    /// <summary>
    /// Public and static, so other code can set it; within this class only Start writes it. While
    /// true, Update neither picks up nor moves an animal, and a release does not send the held
    /// animal back.
    /// </summary>
    public static bool isMatched;

    /// <summary>
    /// Also public static and reset in Start; here it is only read by Animal_Back to decide whether
    /// the wrong-answer sound plays.
    /// </summary>
    public static bool isStay;

    /// <summary>
    /// Slot lists filled once in Start: posList holds the animals' starting positions in the order
    /// dog, cat, duck, pig, and posList_1 holds the cages' in the order cat, dog, pig, duck.
    /// </summary>
    private List<Vector3> posList;
    private List<Vector3> posList_1;

    private GameObject longzi_cat;
    private GameObject longzi_dog;
    private GameObject longzi_duck;
    private GameObject longzi_pig;

    /// <summary>
    /// Position of the held animal at the moment it was picked up; Animal_Back slides it back here.
    /// </summary>
    private Vector3 org_pos;

    /// <summary>
    /// Counts "AnimalMatch" messages received; the round ends at exactly 4.
    /// </summary>
    private int finishNum;

    void Start()
    {
        finishNum = 0;
        isStay = false;
        isMatched = false;
        working = false;
        audioWorking = false;
        finishIndex = 0;
        posList = new List<Vector3>();
        posList_1 = new List<Vector3>();

        dog = GameObject.Find("dog").GetComponent<UnityArmatureComponent>();
        cat = GameObject.Find("cat").GetComponent<UnityArmatureComponent>();
        pig = GameObject.Find("pig").GetComponent<UnityArmatureComponent>();
        duck = GameObject.Find("duck").GetComponent<UnityArmatureComponent>();

        longzi_cat = GameObject.Find("longzi_cat");
        longzi_dog = GameObject.Find("longzi_dog");
        longzi_duck = GameObject.Find("longzi_duck");
        longzi_pig = GameObject.Find("longzi_pig");

        // Every cage starts with its longzi_3 child hidden; AnimalMatch later shows it for the
        // matched animal.
        longzi_cat.transform.Find("longzi_3").gameObject.SetActive(false);
        longzi_dog.transform.Find("longzi_3").gameObject.SetActive(false);
        longzi_duck.transform.Find("longzi_3").gameObject.SetActive(false);
        longzi_pig.transform.Find("longzi_3").gameObject.SetActive(false);

        AudioPlayer = GameObject.Find("AudioPlayer").GetComponent<AudioSource>();

        // Unsubscribed in OnDestroy so the static Messenger does not keep calling a destroyed
        // component.
        Messenger<string>.AddListener("AnimalMatch", AnimalMatch);
        // Positions are recorded before showLongZi moves anything, so the shuffle reuses the
        // layout placed in the scene.
        posList.Add(dog.gameObject.transform.position);
        posList.Add(cat.gameObject.transform.position);
        posList.Add(duck.gameObject.transform.position);
        posList.Add(pig.gameObject.transform.position);

        posList_1.Add(longzi_cat.transform.position);
        posList_1.Add(longzi_dog.transform.position);
        posList_1.Add(longzi_pig.transform.position);
        posList_1.Add(longzi_duck.transform.position);

        showLongZi();
        StartCoroutine(game_start());

    }

    void showLongZi()
    {
        // Random.Range with ints excludes the upper bound, so a is 0, 1 or 2 and the layout is
        // rotated rather than freely shuffled. Example a = 2: dog goes to posList[2], cat to
        // posList[3], duck to posList[0], pig to posList[1].
        int a = UnityEngine.Random.Range(0, 3);
        dog.gameObject.transform.position = posList[a];
        cat.gameObject.transform.position = posList[(++a) % 4];
        duck.gameObject.transform.position = posList[(++a) % 4];
        pig.gameObject.transform.position = posList[(++a) % 4];

        // Cages are rotated the same way with an independent offset b, also 0 to 2, so animals and
        // cages do not keep the same pairing.
        int b = UnityEngine.Random.Range(0, 3);
        longzi_cat.gameObject.transform.position = posList_1[b];
        longzi_dog.gameObject.transform.position = posList_1[(++b) % 4];
        longzi_duck.gameObject.transform.position = posList_1[(++b) % 4];
        longzi_pig.gameObject.transform.position = posList_1[(++b) % 4];
    }

    void OnDestroy()
    {
        Messenger<string>.RemoveListener("AnimalMatch", AnimalMatch);
    }

    private void AnimalMatch(string _name)
    {
        // Each message counts, including a repeated name or one that matches none of the four
        // animals.
        finishNum++;

        // Matching is by substring and the first hit wins, checked in the order cat, dog, duck,
        // pig.
        if(_name.Contains("cat"))
        {

            longzi_cat.transform.Find("longzi_2").gameObject.SetActive(false);
            longzi_cat.transform.Find("longzi_3").gameObject.SetActive(true);
        }
        else if (_name.Contains("dog"))
        {
            longzi_dog.transform.Find("longzi_2").gameObject.SetActive(false);
            longzi_dog.transform.Find("longzi_3").gameObject.SetActive(true);
        }
        else if (_name.Contains("duck"))
        {
            longzi_duck.transform.Find("longzi_2").gameObject.SetActive(false);
            longzi_duck.transform.Find("longzi_3").gameObject.SetActive(true);
        }
        else if (_name.Contains("pig"))
        {
            longzi_pig.transform.Find("longzi_2").gameObject.SetActive(false);
            longzi_pig.transform.Find("longzi_3").gameObject.SetActive(true);
        }

        if (finishNum == 4)
        {
            StartCoroutine(GameEnd());
        }
    }

    IEnumerator GameEnd()
    {
        // The three-second wait leaves the last cage change visible before the scene load is
        // requested.
        yield return new WaitForSeconds(3f);
        LevelSceneHelper.LoadScene("englis_level2_scene_3", true);
        Debug.Log("it is end");

        yield return null;
    }

    void dapaoAnimationEventHandler(string type, EventObject eventObject)
    {
          switch (type)
          {
              case "complete":
                if (eventObject.animationState.name == "2")
                {
                }
                  break;
          }
    }

    void OnTriggerEnter2D(Collider2D c)
    {
 
    }

    IEnumerator game_start()
    {
        StartCoroutine(showAnimal());
        yield return null;
    }

    private IEnumerator showAnimal()
    {
        yield return null;
    }

    void iTweenOncomplete(string command)
    {
    }

    /// <summary>
    /// Returns the direction from to_ toward from_ in degrees, shifted by 90. Example from (0,0),
    /// to (1,0): angle_x = -1, angle_y = 0, acos(-1) = π gives 180, the angle_y == 0 branch keeps
    /// 180, result 270. From (1,0) to (0,0): acos(1) = 0 gives 0, result 90.
    /// </summary>
    private float angle_360(Vector3 from_, Vector3 to_)
    {
        float angle_x = from_.x - to_.x;
        float angle_y = from_.y - to_.y;
        float length = Mathf.Sqrt(Mathf.Pow(angle_x, 2) + Mathf.Pow(angle_y, 2));
        // If both points coincide, length is 0, so cos_ and everything after it become NaN.
        float cos_ = angle_x / length;
        float radian = Mathf.Acos(cos_);//用反三角函数求弧度 

        // Same as radian * 180 / π; a radian of 0 divides by zero to infinity, and 180 divided by
        // infinity still gives 0.
        float angle__ = 180 / (Mathf.PI / radian);//将弧度转换成角度 

        // Acos only returns 0 to 180, so the sign of angle_y chooses the lower half and gives a
        // range of -180 to 180 before the shift.
        if (angle_y < 0)
        {
            angle__ = -angle__;
        }
        else if ((angle_y == 0) && (angle_x < 0))
        {
            angle__ = 180;
        }
        angle__ = 90 + angle__;
        return angle__;
    }

    /// <summary>
    /// Unlike GameEnd, this version requests the scene load at once with no delay.
    /// </summary>
    IEnumerator gameEnd()
    {
        LevelSceneHelper.LoadScene("englis_level2_scene_3", true);
        yield return null;
    }

    private IEnumerator Animal_Back(UnityArmatureComponent _obj)
    {
        // Sound and return are independent: the animal always slides back, and isStay only adds
        // the wrong_1 clip.
        if(isStay)
        {
            _game_audio = ResourcesUtil.Load<AudioClip>("Audios/english_level2_scene_2/wrong_1.mp3");
            AudioPlayer.clip = _game_audio;
            AudioPlayer.Play();
        }

        // StartCoroutine runs this body up to its first yield right away, so org_pos is read
        // before Update clears target or a later pick-up overwrites it.
        iTween.MoveTo(_obj.gameObject, iTween.Hash("position", org_pos, "easeType", iTween.EaseType.linear, "time", 0.5f));

        yield return new WaitForSeconds(0.4f);
        // Fires at 0.4 s, before the 0.5 s tween ends, so the idle animation starts while the
        // animal is still sliding its last stretch.
        _obj.animation.Play("9", -1);

        yield return null;
    }

	// Update is called once per frame
	void Update () {

        // Release is handled before picking, so a press and a release in the same frame leave
        // nothing held.
        if (Input.GetMouseButtonDown(0))
        {
            isTouched = true;
        }

        if(Input.GetMouseButtonUp(0))
        {
            isTouched = false;
            if (target != null)
            {
                if(!isMatched)
                {
                    StartCoroutine(Animal_Back(target));
                }
                target = null;
            }
        }

        if (isTouched && !isMatched)
        {
            // All colliders under the pointer are checked, not just the topmost.
            Collider2D[] c = Physics2D.OverlapPointAll(Camera.main.ScreenToWorldPoint(Input.mousePosition));
            if (c.Length > 0)
            {
                foreach (Collider2D collider in c)
                {
                    // isTouched is cleared as soon as an animal is chosen, so only the first
                    // matching collider in this frame is used, and no new pick happens until the
                    // next press.
                    if (isTouched && !working)
                    {
                        // Any collider whose name contains the animal's name selects that animal.
                        if (collider.gameObject.name.Contains("pig"))
                        {
                            isTouched = false;
                            target = pig;
                            pig.animation.Play("6", -1);
                            org_pos = target.gameObject.transform.position;

                        }
                        else if (collider.gameObject.name.Contains("dog"))
                        {
                            isTouched = false;
                            dog.animation.Play("6", -1);
                            target = dog;
                            org_pos = target.gameObject.transform.position;
                        }
                        else if (collider.gameObject.name.Contains("cat"))
                        {
                            isTouched = false;
                            cat.animation.Play("6", -1);
                            target = cat;
                            org_pos = target.gameObject.transform.position;
                        }
                        else if (collider.gameObject.name.Contains("duck"))
                        {
                            isTouched = false;
                            duck.animation.Play("6", -1);
                            target = duck;
                            org_pos = target.gameObject.transform.position;
                        }
                    }
                }
            }
        }

        if (!isMatched && target != null)
        {
            // Adding farClipPlane to z places the converted point that far in front of the camera.
            // The held animal then follows the pointer every frame until release or until
            // isMatched becomes true.
            target.transform.position = Camera.main.ScreenToWorldPoint(Input.mousePosition + new Vector3(0.0f, 0.0f, Camera.main.farClipPlane));
        }
	}
}
