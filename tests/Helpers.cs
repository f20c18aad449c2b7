/*
 * Supplies the shared base for scene tests and the helpers they build on. Each test gets a reset
 * engine and a fixed random seed, then builds the named objects a scene looks up. Tests observe a
 * scene through EngineHost's output lines: Mark notes a position, Since reads what came after, and
 * Await or AwaitScene run frames until a line or a scene appears. PlayRounds and EndsInLoading
 * combine these into the listen-and-tap game and its ending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DragonBones;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh engine for each test, and the objects that a missing scene would hold.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        EngineHost.Echo = false;
        EngineHost.Reset();
        // A fixed seed makes the games' random choices repeat from run to run.
        UnityEngine.Random.InitState(7);
    }

    protected static GameObject MainCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        // The tag lets Camera.main find it, and z of -10 keeps it in front of objects at z 0.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        return camera;
    }

    protected static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        // Parenting first and then setting the world position means x and y are world coordinates
        // even under a parent.
        if (parent != null) go.transform.SetParent(parent, false);
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    protected static GameObject Armature(string name, float x = 0, float y = 0, Transform parent = null, bool collider = false)
    {
        GameObject go = Obj(name, x, y, parent);
        go.AddComponent<UnityArmatureComponent>();
        if (collider) go.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1);
        return go;
    }

    protected static GameObject Player(string name, Transform parent = null)
    {
        GameObject go = Obj(name, 0, 0, parent);
        go.AddComponent<AudioSource>();
        return go;
    }

    /// <summary>
    /// A one-second mono clip: 44100 samples at 44100 Hz.
    /// </summary>
    protected static AudioClip Clip(string name) { return AudioClip.Create(name, 44100, 1, 44100, false); }

    /// <summary>The loader as a scene holds it: clips named after their keys, objects as given.</summary>
    protected static LanbetroMonoBehaviour Loader(string script, Dictionary<string, string> values, IEnumerable<string> clips, params GameObject[] objects)
    {
        return Loader(Obj(script), script, values, clips, objects);
    }

    protected static LanbetroMonoBehaviour Loader(GameObject host, string script, Dictionary<string, string> values, IEnumerable<string> clips, params GameObject[] objects)
    {
        LanbetroMonoBehaviour loader = host.AddComponent<LanbetroMonoBehaviour>();
        loader.scriptName = script;
        loader.valueParams = (values ?? new Dictionary<string, string>()).Select(v => new ValueParam { name = v.Key, value = v.Value }).ToArray();
        // Clip parameters come first, then the objects, each named after its key or object;
        // duplicate names make the load fail, as LoaderFailureTests checks.
        loader.objectParams = clips.Select(c => new ObjectParam { name = c, value = Clip(c) })
            .Concat(objects.Select(o => new ObjectParam { name = o.name, value = o })).ToArray();
        return loader;
    }

    protected static IEnumerable<string> Numbered(string prefix, int from, int to)
    {
        for (int i = from; i <= to; i++) yield return prefix + i;
    }

    protected static string Scene { get { return SceneManager.GetActiveScene().name; } }

    protected static int Mark { get { return EngineHost.Output.Count; } }

    protected static List<string> Since(int mark) { return EngineHost.Output.Skip(mark).ToList(); }

    /// <summary>Runs until one of the lines is printed after the mark; returns the last such line.</summary>
    protected static string Await(int mark, params string[] lines)
    {
        string found = null;
        // LastOrDefault picks the latest matching line after the mark, so when several sounds have
        // played, the most recent one is returned.
        EngineHost.RunUntil(() => (found = Since(mark).LastOrDefault(lines.Contains)) != null, 30);
        Assert.True(found != null, "none of " + string.Join(", ", lines) + " within 30 s; last lines:\n"
            + string.Join("\n", EngineHost.Output.Skip(Math.Max(0, EngineHost.Output.Count - 40))));
        return found;
    }

    protected static void AwaitScene(string name, float seconds = 60)
    {
        Assert.True(EngineHost.RunUntil(() => Scene == name, seconds), "scene " + name + " did not load; now " + Scene);
    }

    /// <summary>Plays the rounds as a child would: waits for each sound and taps what carries it.
    /// Before the first right tap, one wrong tap, which must bring a mistake clip and the same
    /// sound again.</summary>
    protected static void PlayRounds(string[] sounds, int rounds, string mistake, Func<string, GameObject> right, Func<string, GameObject> wrong)
    {
        string[] lines = sounds.Select(k => "[audio] " + k).ToArray();
        int mark = 0;
        for (int i = 0; i < rounds; i++)
        {
            // Substring(8) strips the "[audio] " prefix; mark starts at 0, so the first round
            // searches all output.
            string sound = Await(mark, lines).Substring(8);
            EngineHost.Run(1.5f);
            if (i == 0)
            {
                mark = Mark;
                EngineHost.Tap(wrong(sound));
                Assert.Equal("[audio] " + sound, Await(mark, lines));
                Assert.Contains(Since(mark), l => l.StartsWith("[audio] " + mistake));
                EngineHost.Run(1.5f);
            }
            // The mark moves before the right tap, so the next round waits only for a sound played
            // after it.
            mark = Mark;
            EngineHost.Tap(right(sound));
        }
    }

    protected static void EndsInLoading(GameObject gameOver)
    {
        Assert.True(EngineHost.RunUntil(() => gameOver.activeSelf, 60), "GameOver_new_1 was not shown");
        // Loading must not yet be active when the game-over object appears, and it must follow
        // within six seconds.
        Assert.NotEqual("Loading", Scene);
        AwaitScene("Loading", 6);
        Assert.Equal("Main_Scene", CommonData.curGameName);
        NoErrors();
    }

    protected static IEnumerable<string> Touches() { return Numbered("touch_right", 1, 5).Concat(Numbered("touch_fault", 1, 6)); }

    protected static void NoErrors() { Assert.Empty(EngineHost.Errors); }
}
