/*
 * Plays the listening games on pinyin initials through the loader. Each test builds the character
 * objects, audio sources and clips a game reads, then taps the character that matches each sound
 * heard. Play maps each sound to its characters and hands PlayRounds a right choice and a wrong
 * one. The tests then check the scene that follows or the Loading ending, and, where pieces move,
 * their final local positions.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The listening games on pinyin initials.</summary>
public class ListeningTests : SceneTest
{
    /// <summary>
    /// Value parameters handed unchanged to every game's loader.
    /// </summary>
    static readonly Dictionary<string, string> Values = new Dictionary<string, string> {
        { "SceneNumber", "1" }, { "SceneStep", "1" }, { "delayTime", "1" }, { "randomNumber", "1" }, { "randomAudio", "1" }, { "finishNumber", "0" } };

    static GameObject[] Sources(params string[] initials)
    {
        // Each source is named Audio_ plus the initial and holds a clip named sound_ plus the
        // initial, the names the answer tables key on.
        return initials.Select(i => { GameObject go = Player("Audio_" + i); go.GetComponent<AudioSource>().clip = Clip("sound_" + i); return go; }).ToArray();
    }

    /// <summary>"character" with children character1..count, armatures, colliders on the tappable ones;
    /// the root is off the origin, so that the games' moves must keep to local positions.</summary>
    static Transform Characters(int count, IEnumerable<int> tappable)
    {
        GameObject root = Obj("character");
        for (int i = 1; i <= count; i++)
            Armature("character" + i, -8 + i % 9 * 2, i > 8 ? -2 : 2, root.transform, tappable.Contains(i));
        // Moved after the children are made, so their local positions stay as set while their
        // world positions shift by half a unit.
        root.transform.position = new Vector3(0.5f, 0.5f, 0);
        return root.transform;
    }

    static void Play(Dictionary<string, string[]> answers, int rounds, string mistake)
    {
        HashSet<string> used = new HashSet<string>();
        PlayRounds(answers.Keys.ToArray(), rounds, mistake,
            sound => { string name = answers[sound].First(n => !used.Contains(n)); used.Add(name); return GameObject.Find(name); },
            sound => GameObject.Find(answers.First(a => a.Key != sound).Value[0]));
    }

    static readonly Dictionary<string, string[]> SevenInitials = new Dictionary<string, string[]> {
        { "sound_sh", new[] { "character1" } }, { "sound_ch", new[] { "character2" } }, { "sound_zh", new[] { "character3" } },
        { "sound_z", new[] { "character4" } }, { "sound_c", new[] { "character5" } }, { "sound_r", new[] { "character6" } }, { "sound_s", new[] { "character7" } } };

    /// <summary>
    /// Each of the four sounds has two characters, so eight rounds tap characters 9 to 16 once
    /// each.
    /// </summary>
    static readonly Dictionary<string, string[]> Bpmf = new Dictionary<string, string[]> {
        { "sound_b", new[] { "character9", "character10" } }, { "sound_p", new[] { "character11", "character12" } },
        { "sound_m", new[] { "character13", "character14" } }, { "sound_f", new[] { "character15", "character16" } } };

    static IEnumerable<string> Praise() { return Numbered("welldone", 1, 5).Concat(Numbered("mistake", 1, 6)); }

    [Fact]
    public void GameFireEndsInLoadingAfterSevenRightTaps()
    {
        MainCamera();
        GameObject gameOver = Obj("GameOver_new_1");
        Characters(17, Enumerable.Range(1, 7));
        Loader("GameFire", Values,
            new[] { "charactercx", "characterdd3", "characterdc3", "rain1", "LanbetroSay", "LanbetroSay_3" }.Concat(Numbered("welldone", 1, 5)).Concat(Numbered("mistake", 1, 6)),
            Sources("c", "ch", "r", "s", "sh", "zh", "z"));
        // Any clip whose name starts with mistake passes as the mistake clip.
        Play(SevenInitials, 7, "mistake");
        EndsInLoading(gameOver);
    }

    [Fact]
    public void GameManager1LoadsScene2AfterEightRightTaps()
    {
        MainCamera();
        // Characters 9 to 16 are both the tappable ones and the ones checked after the scene
        // changes.
        Transform[] flown = Numbered("character", 9, 16).Select(Characters(16, Enumerable.Range(9, 8)).Find).ToArray();
        Armature("lanbetro", 0, 4);
        Loader("GameManager1", Values, Praise().Concat(new[] { "character1", "character2", "character3", "yhc3", "yhc2", "yhcfly", "LanbetroSay_11", "LanbetroSay_12" }),
            Sources("b", "f", "m", "p"));
        Play(Bpmf, 8, "mistake");
        AwaitScene("scene_2");
        Assert.All(flown, c => Assert.Equal(new Vector3(-2.3f, -2.3f, 0), c.localPosition));
        NoErrors();
    }

    [Fact]
    public void GameManager2LoadsScene3AfterEightRightTaps()
    {
        MainCamera();
        Transform[] pieces = Numbered("character", 17, 24).Select(Characters(24, Enumerable.Range(9, 8)).Find).ToArray();
        foreach (Transform piece in pieces) piece.gameObject.AddComponent<SpriteRenderer>();
        Armature("lanbetro", 0, 4);
        Loader("GameManager2", Values, Praise().Concat(new[] { "character1", "character3", "bf2", "bf5", "wshd", "LanbetroSay_21", "LanbetroSay_22" }),
            Sources("b", "f", "m", "p"));
        Play(Bpmf, 8, "mistake");
        AwaitScene("scene_3");
        // Pieces 17 to 24 are not tappable; they get sprite renderers and must end with local y
        // -1.5.
        Assert.All(pieces, c => Assert.Equal(-1.5f, c.localPosition.y, 4));
        NoErrors();
    }

    [Fact]
    public void GameManager3EndsInLoadingAfterEightRightTaps()
    {
        MainCamera();
        GameObject gameOver = Obj("GameOver_new_1");
        Characters(16, Enumerable.Range(9, 8));
        Armature("lanbetro", 0, 4);
        Loader("GameManager3", Values, Praise().Concat(new[] { "wsh2", "wsh3", "wsh4", "LanbetroSay_31", "LanbetroSay_32" }),
            Sources("b", "f", "m", "p"));
        Play(Bpmf, 8, "mistake");
        EndsInLoading(gameOver);
    }

    [Fact]
    public void GameTreeEndsInLoadingAfterSevenRightTaps()
    {
        MainCamera();
        GameObject gameOver = Obj("GameOver_new_1");
        // Character9 has no collider; the game moves it, and it must end at local (0, -1.5).
        Transform mover = Characters(9, Enumerable.Range(1, 7)).Find("character9");
        Loader("GameTree", Values,
            new[] { "charactercx", "characterdd2", "characterdc2", "LanbetroSay", "LanbetroSay_21", "LanbetroSay_22" }.Concat(Praise()),
            Sources("c", "ch", "r", "s", "sh", "zh", "z"));
        Play(SevenInitials, 7, "mistake");
        EndsInLoading(gameOver);
        Assert.Equal(new Vector3(0, -1.5f, 0), mover.localPosition);
    }
}
