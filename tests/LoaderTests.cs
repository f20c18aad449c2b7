/*
 * Checks how LanbetroMonoBehaviour adds the game named by its script and hands it typed
 * parameters. ProbeGame records every value it reads in Start into a static list, which the first
 * test compares. That test also checks the warnings logged for values that do not parse and the
 * error logged for an absent key. The second test checks that duplicate parameter names stop the
 * load.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>A game as the loader would add it, recording what it reads.</summary>
public class ProbeGame : ILMonoBehaviour
{
    public static List<string> Seen = new List<string>();

    void Start()
    {
        Seen.Add("start");
        Seen.Add(GetStringParam("name"));
        Seen.Add(GetIntParam("count", -1).ToString());
        Seen.Add(GetIntParam("half", -1).ToString());
        Seen.Add(GetFloatParam("half", -1).ToString(System.Globalization.CultureInfo.InvariantCulture));
        Seen.Add(GetBoolParam("yes").ToString());
        Seen.Add(GetBoolParam("two", true).ToString());
        Seen.Add(GetBoolParam("word", true).ToString());
        Seen.Add(GetObjectParam<AudioClip>("clip").name);
        Seen.Add((GetObjectParam<GameObject>("clip") == null).ToString());
        GetStringParam("missing");
    }
}

public class LoaderTests : SceneTest
{
    [Fact]
    public void AddsTheNamedGameOnItsFirstUpdateAndHandsItsParametersBeforeStart()
    {
        // Seen is static, so it is cleared before the game can add to it.
        ProbeGame.Seen.Clear();
        // A device whose decimal separator is a comma reads the scene's "1.5" all the same.
        System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        LanbetroMonoBehaviour loader = Loader("ProbeGame, Tests",
            new Dictionary<string, string> { { "name", "fire" }, { "count", "3" }, { "half", "1.5" }, { "yes", "true" }, { "two", "2" }, { "word", "True" } },
            new[] { "clip" });
        // The first step adds the component but Start has not run yet; the second step runs it.
        EngineHost.Step();
        Assert.NotNull(loader.GetComponent<ProbeGame>());
        Assert.Empty(ProbeGame.Seen);
        EngineHost.Step();
        System.Globalization.CultureInfo.CurrentCulture = culture;

        // "1.5" read as an int gives the default -1 and a warning, "2" read as a bool gives False,
        // and a GameObject read of an AudioClip gives null.
        Assert.Equal(new[] { "start", "fire", "3", "-1", "1.5", "True", "False", "True", "clip", "True" }, ProbeGame.Seen);
        Assert.Contains(EngineHost.Output, l => l.StartsWith("[warning]") && l.Contains("half"));
        Assert.Contains(EngineHost.Output, l => l.StartsWith("[warning]") && l.Contains("word"));
        Assert.Contains(EngineHost.Errors, e => e.Contains("KeyNotFoundException") && e.Contains("missing"));
    }
}

public class LoaderFailureTests : SceneTest
{
    [Fact]
    public void DuplicateParameterNamesStopTheLoadForGood()
    {
        LanbetroMonoBehaviour loader = Loader("ProbeGame, Tests", null, new[] { "clip", "clip" });
        EngineHost.Run(0.5f);
        Assert.Null(loader.GetComponent<ProbeGame>());
        // A single error over half a second of frames shows the load is not retried on each
        // update.
        Assert.Single(EngineHost.Errors);
        Assert.Contains("ArgumentException", EngineHost.Errors[0]);
    }
}
