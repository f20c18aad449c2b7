/*
 * Assembles the writing game by hand from GameController and its line, pickup, tip and player
 * parts, then traces strokes with the simulated pointer and checks ink, stars, the player and the
 * scene change. A second test times SmallLineController as it draws its two paths in turn, holds
 * them, clears them and starts again.
 */
using System.Collections.Generic;
using System.Linq;
using DragonBones;
using UnityEngine;
using Xunit;

/// <summary>The writing game and the stroke demo.</summary>
public class WritingTests : SceneTest
{
    /// <summary>
    /// The path's name equals its object's name.
    /// </summary>
    static iTweenPath Path(string name, Transform parent, params Vector3[] nodes)
    {
        iTweenPath path = Obj(name, 0, 0, parent).AddComponent<iTweenPath>();
        path.pathName = name;
        path.nodes.AddRange(nodes);
        return path;
    }

    /// <summary>
    /// Each line component shares its object with a LineRenderer, which the tests later read
    /// through GetComponent.
    /// </summary>
    static T Line<T>(string name, Transform parent) where T : Component
    {
        GameObject go = Obj(name, 0, 0, parent);
        go.AddComponent<LineRenderer>();
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Seven evenly spaced points from the start to the end, with i / 6 of the way covered at step
    /// i. For example, Stroke(-3, 2, 3, 2) gives x = -3, -2, ..., 3 at y = 2.
    /// </summary>
    static Vector3[] Stroke(float x0, float y0, float x1, float y1)
    {
        return Enumerable.Range(0, 7).Select(i => new Vector3(x0 + (x1 - x0) * i / 6, y0 + (y1 - y0) * i / 6, 0)).ToArray();
    }

    /// <summary>Presses on the first point, moves the pointer through the points, releases.</summary>
    static void Trace(IEnumerable<Vector3> points)
    {
        // The press happens on the first point. Each point then gets two frames, and two more
        // frames pass before the release.
        Vector3[] p = points.ToArray();
        EngineHost.PointerAt(Camera.main.WorldToScreenPoint(p[0]));
        EngineHost.Press(); EngineHost.Step();
        foreach (Vector3 point in p) { EngineHost.PointerAt(Camera.main.WorldToScreenPoint(point)); EngineHost.Step(); EngineHost.Step(); }
        EngineHost.Step(); EngineHost.Step();
        EngineHost.Release(); EngineHost.Step();
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TwoStrokesWrittenLoadTheNextWritingScene(bool pickups)
    {
        // writescene_1 is loaded first, so the test can later wait for the move to writescene_2.
        UnityEngine.SceneManagement.SceneManager.LoadScene("writescene_1");
        EngineHost.Step();
        MainCamera();
        GameObject gameOver = Obj("GameOver_new");
        GameObject root = Obj("writing");
        // The root stays inactive until every field is set, and goes active at the end. Unity runs
        // no Awake or OnEnable on inactive objects.
        root.SetActive(false);
        Vector3[][] strokes = { Stroke(-3, 2, 3, 2), Stroke(0, 3, 0, -3) };
        GameController game = root.AddComponent<GameController>();
        AudioController audio = root.AddComponent<AudioController>();
        audio.m_LetterAudio = Clip("letter");
        game.m_Paths = new List<iTweenPath>();
        game.m_ReadyLine = new List<DrawReadyLine>();
        game.m_TipsLines = new List<DrawTipsLine>();
        game.m_TouchLines = new List<DrawTouchLine>();
        PickupThingsController things = Obj("pickups", 0, 0, root.transform).AddComponent<PickupThingsController>();
        // The pickups object exists in both cases, but the game is only given it when pickups is
        // true.
        game.m_PickupThingsController = pickups ? things : null;
        List<GameObject> stars = new List<GameObject>();
        for (int s = 0; s < 2; s++)
        {
            iTweenPath path = Path("stroke" + s, root.transform, strokes[s]);
            game.m_Paths.Add(path);
            DrawReadyLine ready = Line<DrawReadyLine>("ready" + s, root.transform);
            ready.m_Path = path;
            game.m_ReadyLine.Add(ready);
            DrawTipsLine tips = Line<DrawTipsLine>("tips" + s, root.transform);
            tips.gameObject.SetActive(false);
            game.m_TipsLines.Add(tips);
            DrawTouchLine touch = Line<DrawTouchLine>("touch" + s, root.transform);
            touch.m_iTweenPath = path;
            game.m_TouchLines.Add(touch);
            GameObject list = Obj("list" + s, 0, 0, things.transform);
            list.AddComponent<ListOfPickupThing>();
            foreach (int n in new[] { 2, 4 })
            {
                // Two stars per stroke sit on its points 2 and 4, offset 0.5 on z. Each starts at
                // scale zero with a 0.5-unit trigger box.
                GameObject star = Obj("star", strokes[s][n].x, strokes[s][n].y, list.transform);
                star.transform.position = strokes[s][n] + new Vector3(0, 0, 0.5f);
                star.transform.localScale = Vector3.zero;
                BoxCollider box = star.AddComponent<BoxCollider>();
                box.isTrigger = true;
                box.size = new Vector3(0.5f, 0.5f, 0.5f);
                star.AddComponent<PickupThing>();
                stars.Add(star);
            }
        }
        GameObject index = Obj("index", 0, 0, root.transform);
        game.m_TipsIndex = index.AddComponent<TipsIndex>();
        // The two stroke numbers start at scale zero.
        for (int s = 0; s < 2; s++) Obj("number" + s, 0, 0, index.transform).AddComponent<SpriteRenderer>().transform.localScale = Vector3.zero;
        game.m_StartPrefab = Obj("dot").AddComponent<SpriteRenderer>();
        game.m_EndPrefab = Obj("arrow").AddComponent<SpriteRenderer>();
        game.m_TouchingParticalPrefab = Obj("touching").AddComponent<ParticleSystem>();
        game.m_WriteOverParticalPrefab = Obj("over").AddComponent<ParticleSystem>();
        GameObject player = Armature("character", 0, 0, root.transform, true);
        // The player object carries the Player tag.
        player.tag = "Player";
        game.m_Player = player.AddComponent<PlayerController>();
        game.m_Player.m_NormalAnimationName = "1";
        game.m_Player.m_DownAnimationName = "2";
        root.SetActive(true);

        // The letter clip is awaited first. A second later, the player stands at the first
        // stroke's start and the first star has grown only when pickups is true.
        Await(0, "[audio] letter");
        EngineHost.Run(1);
        Assert.Equal(strokes[0][0], player.transform.position);
        Assert.Equal(pickups, stars[0].transform.localScale.x > 0.9f);
        LineRenderer ink = game.m_TouchLines[0].GetComponent<LineRenderer>();

        // A partial trace over three of the seven points leaves ink of at least two positions. Two
        // seconds later the ink is back to one position and the player is back at the start.
        Trace(strokes[0].Take(3));
        Assert.True(ink.positionCount >= 2);
        EngineHost.Run(2);
        Assert.Equal(1, ink.positionCount);
        Assert.Equal(strokes[0][0], player.transform.position);

        for (int s = 0; s < 2; s++)
        {
            // Before the second stroke the test waits four seconds, then checks that the player
            // has moved to that stroke's first point.
            if (s == 1) { EngineHost.Run(4); Assert.Equal(strokes[1][0], player.transform.position); }
            Trace(strokes[s]);
            // A full trace leaves seven ink positions, one per stroke point. A second later both
            // of that stroke's stars are at scale zero; without pickups they stayed at zero
            // throughout.
            Assert.Equal(7, game.m_TouchLines[s].GetComponent<LineRenderer>().positionCount);
            EngineHost.Run(1);
            Assert.True(stars[2 * s].transform.localScale == Vector3.zero && stars[2 * s + 1].transform.localScale == Vector3.zero);
        }
        Assert.True(game.IsGameOver);
        Assert.True(EngineHost.RunUntil(() => gameOver.activeSelf, 3));
        AwaitScene("writescene_2", 6);
        NoErrors();
    }

    [Fact]
    public void StrokeDemoDrawsEachPathHoldsClearsAndStartsAgain()
    {
        GameObject root = Obj("demo");
        root.SetActive(false);
        SmallLineController demo = root.AddComponent<SmallLineController>();
        // m_TimesDeltaTime is set to 0.5 and the second line's m_DrawSpeed to 3 before activation.
        demo.m_TimesDeltaTime = 0.5f;
        // Both paths have only two nodes.
        demo.m_Paths = new List<iTweenPath> { Path("a", root.transform, Stroke(-3, 0, 3, 0).Take(2).ToArray()), Path("b", root.transform, Stroke(0, 3, 0, -3).Take(2).ToArray()) };
        demo.m_SmallLines = new List<DrawSmallLine> { Line<DrawSmallLine>("la", root.transform), Line<DrawSmallLine>("lb", root.transform) };
        demo.m_SmallLines[1].m_DrawSpeed = 3;
        root.SetActive(true);
        LineRenderer a = demo.m_SmallLines[0].GetComponent<LineRenderer>(), b = demo.m_SmallLines[1].GetComponent<LineRenderer>();
        // full is the draw-path length for path a. The same count is awaited for line b, whose
        // path also has two nodes.
        int full = iTween.GetDrawPath(demo.m_Paths[0].nodes.ToArray()).Count;

        // Line a fills while b is still empty, then b fills. Both clear between 9.9 and 10.2
        // seconds after b finished, and then a draws again.
        Assert.True(EngineHost.RunUntil(() => a.positionCount == full, 3));
        Assert.Equal(0, b.positionCount);
        Assert.True(EngineHost.RunUntil(() => b.positionCount == full, 3));
        float drawn = EngineHost.Time;
        Assert.True(EngineHost.RunUntil(() => a.positionCount == 0, 12));
        Assert.Equal(0, b.positionCount);
        Assert.InRange(EngineHost.Time - drawn, 9.9f, 10.2f);
        Assert.True(EngineHost.RunUntil(() => a.positionCount == full, 3));
        NoErrors();
    }
}
