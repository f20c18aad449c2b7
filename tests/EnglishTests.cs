/*
 * Drives the English lesson scenes of levels 1 and 2 through taps and drags. Each test builds the
 * objects a scene looks up by name, adds the scene component and waits for the next scene or for
 * Loading. Sprite2D and Armature give objects the colliders that input needs. Typed attaches a
 * game script through the loader with one typed value. WrongDropGoesBack checks the shared rule
 * that a drop on the wrong target plays a wrong sound and puts the item back. Each test ends by
 * asserting that no errors were logged.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The English games.</summary>
public class EnglishTests : SceneTest
{
    static readonly string[] Fruits = { "Apple", "Banana", "Orange", "Peach" };

    /// <summary>
    /// Makes a named sprite with a 2D circle or box collider, solid unless trigger is set.
    /// </summary>
    static GameObject Sprite2D(string name, float x, float y, bool circle, bool trigger = false, Transform parent = null)
    {
        GameObject go = Obj(name, x, y, parent);
        go.AddComponent<SpriteRenderer>();
        Collider2D c = circle ? (Collider2D)go.AddComponent<CircleCollider2D>() : go.AddComponent<BoxCollider2D>();
        c.isTrigger = trigger;
        return go;
    }

    /// <summary>Drags the item onto a target that is not its own: the wrong sound, and it goes back.</summary>
    static void WrongDropGoesBack(GameObject item, Vector3 target, string sound)
    {
        Vector3 start = item.transform.position;
        int mark = Mark;
        EngineHost.Drag(item, target, 0.5f);
        EngineHost.Run(1);
        // Equality with the start is exact, so the item must land back where it was, not merely
        // near it.
        Assert.Contains("[audio] " + sound, Since(mark));
        Assert.Equal(start, item.transform.position);
    }

    static void Typed(GameObject go, string script, string key, string value)
    {
        // No clips and no objects are passed, only the one value such as FruitType or AnimalType.
        Loader(go, script, new Dictionary<string, string> { { key, value } }, new string[0]);
    }

    [Fact]
    public void Level1TreesLoadTheNextSceneAfterFourTrees()
    {
        MainCamera();
        for (int i = 1; i <= 4; i++) Obj("Basket_" + i);
        Player("AudioPlayer");
        foreach (string fruit in Fruits)
        {
            GameObject tree = new GameObject("tree_" + fruit);
            Obj("basket", 0, -3, tree.transform);
            // fruit0 and fruit1 overlap: one tap flies one of them.
            for (int i = 0; i < 5; i++) Sprite2D("fruit" + i, -4 + 2 * System.Math.Max(i, 1), 1, true, false, tree.transform);
            Typed(tree, "EnglishGameControl_1_1", "FruitType", fruit);
            // The tree becomes the prefab the scene loads under its lower-case name, e.g.
            // Prefabs/scene2_tree_apple.
            EngineHost.RegisterPrefab("Prefabs/scene2_tree_" + fruit.ToLower(), tree);
        }
        Obj("scene").AddComponent<English_Level1_Scene_2>();
        EngineHost.Run(2);

        int mark = Mark;
        // A press and release on empty screen must not count as a touch.
        EngineHost.PointerAt(new Vector3(10, 10, 0));
        EngineHost.Press(); EngineHost.Step(); EngineHost.Release(); EngineHost.Run(2);
        Assert.DoesNotContain(Since(mark), l => l.Contains("touched_1"));

        // Twenty taps cover four trees of five fruits; each pass takes the first tree copy in the
        // scene and a fruit not yet at its basket's position.
        for (int tap = 0; tap < 20; tap++)
        {
            GameObject tree = Fruits.Select(f => GameObject.Find("tree_" + f + "(Clone)")).First(t => t != null);
            Transform basket = tree.transform.Find("basket");
            GameObject fruit = Enumerable.Range(0, 5).Select(i => tree.transform.Find("fruit" + i).gameObject).First(f => f.transform.position != basket.position);
            mark = Mark;
            EngineHost.Tap(fruit);
            EngineHost.Run(3);
            Assert.Single(Since(mark), l => l.Contains("touched_1"));
            // Only on the first pass, a tap on the basket itself must add no further touch line.
            if (tap > 0) continue;
            EngineHost.Tap(basket.gameObject);
            EngineHost.Run(3);
            Assert.Single(Since(mark), l => l.Contains("touched_1"));
        }
        AwaitScene("english_level1_scene_2", 10);
        NoErrors();
    }

    [Fact]
    public void Level1CartsLoadTheNextSceneAfterFourMatches()
    {
        MainCamera();
        Player("AudioPlayer");
        Obj("position_1", -3, -2); Obj("position_2", 3, -2); Obj("position_3", 0, -4);
        for (int i = 0; i < 4; i++)
        {
            string fruit = Fruits[i];
            // Each cart sits just below its fruit, low on the screen; the fruit's trigger collider
            // carries the FruitType script.
            Obj("tuiche_" + fruit.ToLower(), -8 + i, -8 - 2 * i);
            Typed(Sprite2D(fruit.ToLower(), -8 + i, -7.8f - 2 * i, true, true), "EnglishGameColission_Fruit", "FruitType", fruit);
            // A fruit's target is its capitalised name plus _1, e.g. Apple_1, placed high at x -6,
            // -2, 2 or 6.
            Sprite2D(fruit + "_1", -6 + 4 * i, 3, true, true);
        }
        Obj("scene").AddComponent<English_Level1_Scene_3>();
        EngineHost.Run(4);
        // Picks the fruit the scene has brought up: its collider is on and it stands above y -3,
        // while every fruit starts at y -7.8 or lower.
        System.Func<GameObject> waiting = () => Fruits.Select(f => GameObject.Find(f.ToLower()))
            .First(f => f != null && f.GetComponent<CircleCollider2D>().enabled && f.transform.position.y > -3);

        GameObject first = waiting();
        // Any fruit other than the waiting one names a wrong target.
        string wrongTip = Fruits.First(f => f.ToLower() != first.name) + "_1";
        WrongDropGoesBack(first, GameObject.Find(wrongTip).transform.position, "Audios/english_level1_scene2/wrong");

        for (int match = 0; match < 4; match++)
        {
            GameObject fruit = waiting();
            // Capitalising the first letter turns the object name back into its target, e.g.
            // banana to Banana_1.
            EngineHost.Drag(fruit, GameObject.Find(char.ToUpper(fruit.name[0]) + fruit.name.Substring(1) + "_1").transform.position, 0.5f);
            EngineHost.Run(4);
        }
        AwaitScene("english_level1_scene_3", 10);
        NoErrors();
    }

    [Fact]
    public void Level1BannersEndInLoadingAfterFourMatches()
    {
        MainCamera();
        Player("AudioPlayer");
        for (int i = 0; i < 4; i++)
        {
            // Here the items carry the capitalised fruit names and box colliders, and each target
            // carries its fruit's script.
            Sprite2D(Fruits[i], -6 + 4 * i, -2, false);
            Typed(Sprite2D("target" + i, -6 + 4 * i, 3, true, true), "EnglishGameColission_Fruit_1", "FruitType", Fruits[i]);
        }
        Obj("scene").AddComponent<English_Level1_Scene_4>();
        EngineHost.Run(1);

        GameObject apple = GameObject.Find("Apple");
        Vector3 rest = apple.transform.position;
        // Clicking empty space and then moving over the apple without pressing must not move it.
        EngineHost.PointerAt(new Vector3(10, 10, 0));
        EngineHost.Press(); EngineHost.Step(); EngineHost.Release(); EngineHost.Step();
        EngineHost.PointerAt(EngineHost.ScreenPointOf(apple)); EngineHost.Step();
        EngineHost.PointerAt(new Vector3(10, 10, 0)); EngineHost.Step();
        Assert.Equal(rest, apple.transform.position);

        WrongDropGoesBack(apple, GameObject.Find("target1").transform.position, "Audios/english_level1_scene3/wrong");

        for (int i = 0; i < 4; i++)
        {
            EngineHost.Drag(GameObject.Find(Fruits[i]), GameObject.Find("target" + i).transform.position, 0.5f);
            EngineHost.Run(3);
        }
        AwaitScene("Loading", 10);
        Assert.Equal("Main_Scene", CommonData.curGameName);
        NoErrors();
    }

    static readonly string[] Animals = { "dog", "cat", "pig", "duck" };

    [Fact]
    public void Level2CannonLoadsTheNextSceneAfterFourRightAnimals()
    {
        MainCamera();
        Player("AudioPlayer");
        // Pos_1 to Pos_4 are (-5, 1), (5, 1), (-5, -1) and (5, -1); Pos_5 to Pos_8 run from x -1
        // to 2 along y 4.
        for (int i = 1; i <= 8; i++) Obj("Pos_" + i, i <= 4 ? (i % 2 == 1 ? -5 : 5) : -6 + i, i <= 4 ? (i <= 2 ? 1 : -1) : 4);
        for (int i = 0; i < 4; i++)
        {
            GameObject animal = Armature(Animals[i], -7, -3 + i);
            animal.AddComponent<CircleCollider2D>();
            animal.AddComponent<english_level2_animalInfo>();
        }
        Armature("dapao", 0, -4);
        Armature("wang", 0, -4);
        Obj("scene").AddComponent<english_level2_scene_2>();
        string[] voices = Animals.Select(a => "[audio] Audios/english_level2_scene_2/" + a).ToArray();
        // Await returns the last voice heard, so voice holds the animal the scene asks for.
        string voice = Await(0, voices);
        EngineHost.Run(2);

        int mark = Mark;
        // Tapping any animal other than the one asked for must play the wrong clip.
        EngineHost.Tap(GameObject.Find(Animals.First(a => !voice.EndsWith("/" + a))));
        Assert.Equal("[audio] Audios/english_level2_scene_2/wrong", Await(mark, "[audio] Audios/english_level2_scene_2/wrong"));
        EngineHost.Run(2);
        for (int right = 0; right < 4; right++)
        {
            mark = Mark;
            // The animal's object name is the voice path after its last slash; after the fourth
            // right tap no voice is awaited.
            EngineHost.Tap(GameObject.Find(voice.Substring(voice.LastIndexOf('/') + 1)));
            if (right < 3) voice = Await(mark, voices);
            EngineHost.Run(1);
        }
        AwaitScene("englis_level2_scene_2", 15);
        NoErrors();
    }

    [Fact]
    public void Level2CagesLoadTheNextSceneAfterFourAnimalsCaged()
    {
        MainCamera();
        Player("AudioPlayer");
        for (int i = 0; i < 4; i++)
        {
            Armature(Animals[i], -6 + 4 * i, -3).AddComponent<CircleCollider2D>();
            GameObject cage = Obj("longzi_" + Animals[i], -6 + 4 * i, 3);
            // Both inner parts and the door share the cage's world position; the door's trigger
            // holds the AnimalType script.
            Obj("longzi_2", -6 + 4 * i, 3, cage.transform);
            Obj("longzi_3", -6 + 4 * i, 3, cage.transform);
            GameObject door = Obj("longzi_1", -6 + 4 * i, 3, cage.transform);
            door.AddComponent<CircleCollider2D>().isTrigger = true;
            Typed(door, "EnglishGameColission_animal_1", "AnimalType", Animals[i]);
        }
        Obj("scene").AddComponent<english_level2_scene_3>();
        EngineHost.Run(1);
        System.Func<string, Vector3> cageOf = a => GameObject.Find("longzi_" + a).transform.position;

        WrongDropGoesBack(GameObject.Find("dog"), cageOf("cat"), "Audios/english_level2_scene_2/wrong_1");

        foreach (string animal in Animals)
        {
            EngineHost.Drag(GameObject.Find(animal), cageOf(animal), 0.5f);
            EngineHost.Run(2);
            // A right drop hides longzi_2 in that animal's cage.
            Assert.False(GameObject.Find("longzi_" + animal).transform.Find("longzi_2").gameObject.activeSelf);
        }
        AwaitScene("englis_level2_scene_3", 10);
        NoErrors();
    }

    [Fact]
    public void Level2Scene5EndsInLoadingAfterFourAnimalsPlaced()
    {
        MainCamera();
        Player("AudioPlayer");
        for (int i = 0; i < 4; i++)
        {
            Armature(Animals[i], -6 + 4 * i, -3).AddComponent<BoxCollider2D>();
            GameObject place = Obj("place" + i, -6 + 4 * i, 3);
            place.AddComponent<BoxCollider2D>().isTrigger = true;
            // Here the drop places are trigger boxes, and animal i belongs on place i.
            Typed(place, "EnglishGameColission_animal_2", "AnimalType", Animals[i]);
        }
        Obj("scene").AddComponent<english_level2_scene_5>();
        EngineHost.Run(1);

        WrongDropGoesBack(GameObject.Find("dog"), GameObject.Find("place1").transform.position, "Audios/english_level2_scene_5/wrong_2");

        for (int i = 0; i < 4; i++)
        {
            EngineHost.Drag(GameObject.Find(Animals[i]), GameObject.Find("place" + i).transform.position, 0.5f);
            EngineHost.Run(2);
        }
        AwaitScene("Loading", 10);
        Assert.Equal("Main_Scene", CommonData.curGameName);
        NoErrors();
    }
}
