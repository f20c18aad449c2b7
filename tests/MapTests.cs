/*
 * Covers scene changes, the world map and its camera, floors, visibility messages and return
 * buttons. FillLoadingScenes puts a LoadingScene into each Loading scene as it loads, so a load
 * through Loading reaches the scene that CommonData.curGameName names. The map tests build the
 * bee, targets and effects by name and press at world or GUI points. They then check the scene,
 * CommonData.curGameName, messages and positions that follow.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Scene loading, the world map and the return buttons.</summary>
public class MapTests : SceneTest
{
    /// <summary>
    /// The step lets the requested scene become active before the next call.
    /// </summary>
    static void Load(string scene) { SceneManager.LoadScene(scene); EngineHost.Step(); }

    /// <summary>Fills each Loading scene as the missing scene would: with its script.</summary>
    static void FillLoadingScenes()
    {
        // The handler stays subscribed for the rest of the test, so every later load of Loading is
        // filled too.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Loading") Obj("Loading").AddComponent<LoadingScene>(); };
    }

    [Fact]
    public void LoadingLoadsTheSceneThatTheGameNamed()
    {
        FillLoadingScenes();
        CommonData.curGameName = "scene_mogu";
        Load("Loading");
        AwaitScene("scene_mogu", 1);
    }

    [Fact]
    public void SceneHelpersLoadWhatTheyName()
    {
        LevelManager.getInstance().LoadNextScene("scene_a");
        EngineHost.Step();
        Assert.Equal("scene_a", Scene);
        Assert.Equal("scene_a", LevelManager.getInstance().CurLevelName);
        LevelManager.getInstance().LoadVideoScene("scene_1.mp4", "scene_b");
        EngineHost.Step();
        Assert.Equal("scene_b", Scene);
        LevelSceneHelper.LoadScene("scene_c");
        EngineHost.Step();
        Assert.Equal("scene_c", Scene);

        // From writescene_12 the next change goes to writescene_13; from writescene_37 with no
        // game name it goes to Loading with Main_Scene as the game.
        Load("writescene_12");
        ScenesController.GetInstance().ChangeScene();
        EngineHost.Step();
        Assert.Equal("writescene_13", Scene);
        Load("writescene_37");
        CommonData.curGameName = "";
        ScenesController.GetInstance().ChangeScene();
        EngineHost.Step();
        Assert.Equal("Loading", Scene);
        Assert.Equal("Main_Scene", CommonData.curGameName);
    }

    static GameObject Map()
    {
        MainCamera();
        GameObject bee = Obj("Player", -4, -2);
        bee.tag = "Player";
        Player("AudioPlayer");
        GameObject effects = Obj("Effects");
        // effect_fire sits at (4, 2) and effect_mogu at (0, 2), both under Effects and with 3D
        // colliders for the pointer.
        foreach (string target in new[] { "effect_fire", "effect_mogu" })
            Obj(target, target == "effect_fire" ? 4 : 0, 2, effects.transform).AddComponent<BoxCollider>();
        Obj("write_effect", -4, 2).AddComponent<BoxCollider>();
        Obj("effect_wukong", 6, -2).AddComponent<BoxCollider>();
        Obj("map").AddComponent<BeePlayerControl>();
        return bee;
    }

    static void PressAndRelease(Vector3 world)
    {
        // Takes a world point and presses at its screen position through the main camera.
        EngineHost.PointerAt(Camera.main.WorldToScreenPoint(world));
        EngineHost.Press(); EngineHost.Step();
        EngineHost.Release(); EngineHost.Step();
    }

    [Fact]
    public void MapFliesTheBeeToATargetAndLoadsItsSceneThroughLoading()
    {
        PlayerPrefs.SetString("ShowPinYin", "1");
        FillLoadingScenes();
        GameObject bee = Map();
        EngineHost.Run(1.5f);
        Assert.True(GameObject.Find("Effects").activeSelf);
        // GameObject.Find sees only active objects; effect_wukong is found again after the
        // broadcast, so it was hidden, not destroyed.
        Assert.Null(GameObject.Find("write_effect"));
        Assert.Null(GameObject.Find("effect_wukong"));
        Assert.Contains("[android] AndroidUnitLog(callback, py)", EngineHost.Output);
        Assert.Contains("[android] checkUpdate()", EngineHost.Output);

        // With ShowWuKong set to 1, the isShowWuKong broadcast shows the WuKong entry.
        PlayerPrefs.SetString("ShowWuKong", "1");
        Messenger.Broadcast("isShowWuKong");
        Assert.NotNull(GameObject.Find("effect_wukong"));

        // Out of the middle of the map, heading right: follow stops, and resumes as the bee passes the camera.
        System.Collections.Generic.List<bool> stops = new System.Collections.Generic.List<bool>();
        Callback<bool> listener = stops.Add;
        Messenger<bool>.AddListener("StopFllowCamera", listener);
        Messenger<bool>.Broadcast("IsVisible1", true);
        Messenger<bool>.Broadcast("IsVisible2", false);
        PressAndRelease(new Vector3(2, -3, 0));
        EngineHost.Run(4.5f);
        Messenger<bool>.RemoveListener("StopFllowCamera", listener);
        Assert.Equal(new[] { true, false }, stops);
        // The bee ends half a unit below the pressed point, and no scene loads.
        Assert.Equal(new Vector3(2, -3.5f, 0), bee.transform.position);
        Assert.Equal("Main", Scene);

        PressAndRelease(GameObject.Find("effect_fire").transform.position);
        // The game name is set at once; the bee shrinks below half scale before scene_fire loads
        // through Loading.
        Assert.Equal("scene_fire", CommonData.curGameName);
        EngineHost.Run(2.4f);
        Assert.True(bee.transform.localScale.x < 0.5f);
        AwaitScene("scene_fire", 2);
        NoErrors();
    }

    [Fact]
    public void CameraFollowsThePlayerThroughItsZonesAndFloorsLeapfrog()
    {
        GameObject camera = MainCamera();
        camera.AddComponent<PixelPerfectCamera>();
        // PixelPerfectCamera sets the orthographic size to 3.2.
        Assert.Equal(3.2f, camera.GetComponent<Camera>().orthographicSize, 3);
        GameObject player = Obj("Player", 6, 0);
        player.tag = "Player";
        GameObject zones = Obj("points");
        CameraPointControl follow = Obj("follow").AddComponent<CameraPointControl>();
        follow.EventPoints = zones;
        EngineHost.Step();
        // No zone: one step of FollowSpeed x deltaTime towards the player, raised by DeltaPositon.
        Assert.Equal(6 * EngineHost.FrameTime, camera.transform.position.x, 4);
        Assert.Equal(0.5f * EngineHost.FrameTime, camera.transform.position.y, 4);

        // While follow is stopped, the camera holds still for a whole second; broadcasting false
        // resumes it.
        Messenger<bool>.Broadcast("StopFllowCamera", true);
        Vector3 stopped = camera.transform.position;
        EngineHost.Run(1);
        Assert.Equal(stopped, camera.transform.position);
        Messenger<bool>.Broadcast("StopFllowCamera", false);

        // The Fixed zone sits under points at (0, 3); a new controller is added after it and the
        // first is disabled, so only one moves the camera, which must settle on the zone within
        // ten seconds.
        Obj("fixed", 0, 3, zones.transform).AddComponent<CameraPoint>().Type = CameraPoint.PointType.Fixed;
        follow.enabled = false;
        CameraPointControl zoned = Obj("zoned").AddComponent<CameraPointControl>();
        zoned.EventPoints = zones;
        EngineHost.Run(10);
        Assert.Equal(0, camera.transform.position.x, 1);
        Assert.Equal(3, camera.transform.position.y, 1);
    }

    [Fact]
    public void FloorsLeapfrogTheCameraAndOpenTheirDoor()
    {
        GameObject camera = MainCamera();
        GameObject floor = Obj("Floor2", 0, 0);
        floor.AddComponent<Animator>();
        FloorControl control = floor.AddComponent<FloorControl>();
        control.levelThumb = Obj("thumb");
        control.levelThumb.AddComponent<SpriteRenderer>();
        control.levelNum = Obj("num");
        control.levelNum.AddComponent<SpriteRenderer>();
        control.texture3 = new Texture2D(64, 64);
        EngineHost.Step();
        // Moving the camera to x 20 makes the floor jump ahead to x 38.4 and show texture3 on its
        // thumb.
        camera.transform.position = new Vector3(20, 0, -10);
        EngineHost.Step();
        Assert.Equal(38.4f, floor.transform.position.x, 3);
        Assert.Same(control.texture3, control.levelThumb.GetComponent<Renderer>().material.mainTexture);

        // Only the door message carrying 2 sets this floor's open parameter.
        Messenger<int>.Broadcast("Msg_OpenDoor", 1);
        Assert.False(floor.GetComponent<Animator>().GetBool("open"));
        Messenger<int>.Broadcast("Msg_OpenDoor", 2);
        Assert.True(floor.GetComponent<Animator>().GetBool("open"));
    }

    [Fact]
    public void VisibilityIsBroadcastWhenAnObjectComesIntoAndLeavesTheView()
    {
        MainCamera();
        System.Collections.Generic.List<bool> heard = new System.Collections.Generic.List<bool>();
        Callback<bool> listener = heard.Add;
        Messenger<bool>.AddListener("IsVisible2", listener);
        GameObject sign = Obj("sign", 0, 0);
        sign.AddComponent<SpriteRenderer>();
        sign.AddComponent<GameObjectIsVisible2>();
        EngineHost.Run(0.5f);
        // At x 30 the sign is out of view, giving false after the earlier true.
        sign.transform.position = new Vector3(30, 0, 0);
        EngineHost.Run(0.5f);
        Messenger<bool>.RemoveListener("IsVisible2", listener);
        Assert.Equal(new[] { true, false }, heard);
    }

    [Fact]
    public void ReturnButtonsGoBackThroughLoading()
    {
        MainCamera();
        Obj("return").AddComponent<CommonReturn>();
        EngineHost.Step();
        PressAndReleaseAtGui(35, 35);
        // The load through the return button happens within the press and release steps.
        Assert.Equal("Loading", Scene);
        Assert.Equal("Main_Scene", CommonData.curGameName);

        MainCamera();
        Obj("return").AddComponent<WuKongReturn>();
        EngineHost.Step();
        int mark = Mark;
        PressAndReleaseAtGui(35, 35);
        // On WuKongReturn the press at (35, 35) produces no output; the press lower down at (35,
        // 145) goes through Loading to WuKongMainMenu.
        Assert.Empty(Since(mark));
        PressAndReleaseAtGui(35, 145);
        Assert.Equal("WuKongMainMenu", CommonData.curGameName);
        Assert.Contains("[scene] Loading", Since(mark));
    }

    static void PressAndReleaseAtGui(float x, float y)
    {
        // GUI y counts from the top of the screen and pointer y from the bottom, so y is flipped
        // with Screen.height.
        EngineHost.PointerAt(new Vector3(x, Screen.height - y, 0));
        EngineHost.Press(); EngineHost.Step();
        EngineHost.Release(); EngineHost.Step();
    }
}
