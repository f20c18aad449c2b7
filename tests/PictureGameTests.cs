/*
 * Plays five picture-matching games to their end. Each test builds a small scene of named objects
 * and DragonBones armatures, attaches the game script to a host object through Loader along with
 * every clip name the game plays, and then calls PlayRounds until EndsInLoading is reached with
 * the game-over object. No test reads which object is right from the game's own fields. Instead,
 * each test works it out from the clip number that the object's armature last played, using the
 * arithmetic shown at each lookup. PlayRounds gets the sound list, the number of right answers, a
 * further clip name, a function that returns the right object for a sound, and one that returns a
 * wrong object.
 */
using System.Linq;
using DragonBones;
using UnityEngine;
using Xunit;

/// <summary>The water, mushroom, wolf, deer and apple games.</summary>
public class PictureGameTests : SceneTest
{
    /// <summary>
    /// Every lookup below matches on this animation name, which is a clip number held as a string.
    /// Unity's GetComponent returns null when the object has no UnityArmatureComponent, so reading
    /// the animation then throws.
    /// </summary>
    static string Last(GameObject go) { return go.GetComponent<UnityArmatureComponent>().animation.lastAnimationName; }

    /// <summary>
    /// Parents one audio player per name under an object named after the game script. Loader then
    /// receives that object as the host.
    /// </summary>
    static GameObject Host(string script, params string[] players)
    {
        GameObject host = Obj(script);
        foreach (string p in players) Player(p, host.transform);
        return host;
    }

    [Fact]
    public void WaterGameEndsInLoadingAfterSevenRightDrops()
    {
        MainCamera();
        GameObject gameOver = Obj("GameOver_new_1");
        Armature("BigWater", 0, -3);
        GameObject drops = Obj("SmallWaters");
        for (int i = 0; i < 7; i++)
        {
            // Drops sit 2 units apart from x = -6, so indices 0 to 6 span -6 to 6. Each 1.5-unit
            // box is narrower than that spacing, so a tap lands on only one drop.
            GameObject drop = Obj("SmallWaterWithWord" + i, -6 + 2 * i, 2, drops.transform);
            drop.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1);
            Armature("SmallWater", -6 + 2 * i, 2, drop.transform);
            Armature("Word", -6 + 2 * i, 2, drop.transform);
        }
        GameObject host = Host("WaterGame", "Scene_AudioPlayer", "BigWaterAudioPlayer", "SmallWaterAudioPlayer");
        // The word clips passed here are word0 to word6, which is the same list later handed to
        // PlayRounds.
        Loader(host, "WaterGame", null, Numbered("word", 0, 6).Concat(Touches()).Concat(new[] {
            "lanbetro_start", "lanbetro_end", "bigWater", "smallWaterFault", "smallWaterRight", "smallWaterHide", "firstGameWordShow" }));
        // Each drop's word plays clips 1 + 3k to 3 + 3k for word k.
        System.Func<string, GameObject> dropOf = word => Enumerable.Range(0, 7).Select(i => drops.transform.Find("SmallWaterWithWord" + i).gameObject)
            .First(d => (int.Parse(Last(d.transform.Find("Word").gameObject)) - 1) / 3 == int.Parse(word.Substring(4)));
        // Worked example of dropOf: for "word3", Substring(4) gives 3. A Word armature that last
        // played clip 10, 11 or 12 gives (clip - 1) / 3 = 3 under integer division, so its drop is
        // chosen. The wrong lookup sends word0 to word1's drop and every other word to word0's
        // drop, so the wrong object never carries the asked word.
        PlayRounds(Numbered("word", 0, 6).ToArray(), 7, "touch_fault", dropOf,
            word => dropOf(word == "word0" ? "word1" : "word0"));
        EndsInLoading(gameOver);
    }

    /// <summary>
    /// The position in this array, counted from 1, is the index v used by the mushroom lookup. The
    /// array also serves as that game's sound list and clip names.
    /// </summary>
    static readonly string[] Syllables = { "audio_lv", "audio_lu", "audio_nv", "audio_ni", "audio_tu", "audio_ti", "audio_di", "audio_da" };

    [Fact]
    public void MoguGameEndsInLoadingAfterEightRightMushrooms()
    {
        MainCamera();
        GameObject gameOver = Obj("GameOver_new_1");
        Armature("lanbetro", -7, -3);
        GameObject mogus = Obj("moguAni");
        for (int i = 1; i <= 8; i++)
        {
            // Mushrooms mg1 to mg8 sit at x = -5 to 9. Each holds the mg, zm and cao armatures,
            // and only zm is searched by the lookup below.
            GameObject mg = Obj("mg" + i, -7 + 2 * i, 2, mogus.transform);
            Armature("mg", -7 + 2 * i, 2, mg.transform);
            Armature("zm", -7 + 2 * i, 2, mg.transform, true);
            Armature("cao", -7 + 2 * i, 1, mg.transform);
        }
        GameObject lan = Obj("lan", 5, -3);
        Obj("lanUp", 5, -2, lan.transform);
        GameObject basket = Obj("mogu", 5, -3, lan.transform);
        // The basket gets one sprite slot per mushroom, mogu1 to mogu8, under lan/mogu.
        for (int i = 1; i <= 8; i++) Obj("mogu" + i, 5, -3, basket.transform).AddComponent<SpriteRenderer>();
        LanbetroMonoBehaviour loader = Loader(Host("MoguGame", "audioPlayer", "mogu_audio", "word_audio"), "MoguGame", null,
            Syllables.Concat(Touches()).Concat(new[] { "lanbetro_start", "lanbetro_end", "moguShow", "moguInto", "WordFault", "WordRight", "WordShow" }));
        // One 64x64 texture per mushroom, named mg1 to mg8, is appended to the parameters Loader
        // already set. The existing entries are kept.
        loader.objectParams = loader.objectParams.Concat(Numbered("mg", 1, 8).Select(n => new ObjectParam { name = n, value = new Texture2D(64, 64) })).ToArray();
        // The syllable of index v (1 to 8) idles on clip 4v - 3.
        System.Func<string, GameObject> zmOf = sound => Enumerable.Range(1, 8).Select(i => mogus.transform.Find("mg" + i + "/zm").gameObject)
            .First(z => (int.Parse(Last(z)) + 3) / 4 == System.Array.IndexOf(Syllables, sound) + 1);
        // Worked example of zmOf: audio_nv has IndexOf 2, so v = 3. A zm armature idling on clip 9
        // gives (9 + 3) / 4 = 3 and matches. The wrong lookup uses the first syllable, or the
        // second when the first is the one asked.
        PlayRounds(Syllables, 8, "touch_fault", zmOf, sound => zmOf(sound == Syllables[0] ? Syllables[1] : Syllables[0]));
        EndsInLoading(gameOver);
    }

    [Fact]
    public void WolfGameEndsInLoadingAfterSevenRightWolves()
    {
        // At 20 frames a second a step of the figure is wider than the stop window around its target.
        EngineHost.FrameTime = 1f / 20;
        // The frame time is set before any object is made, so every step in this test uses it.
        MainCamera();
        GameObject gameOver = Obj("GameOver_new_1");
        Armature("StoneHuman", 0, -3);
        Armature("WolfEffect", 0, 0);
        GameObject wolves = Obj("Wolfs");
        for (int i = 0; i < 7; i++)
        {
            // Besides its wolf and word armatures, each wolf carries EffectPos one unit below it
            // and StoneHumanPos at y = 0. Both children share the wolf's x.
            GameObject wolf = Obj("WolfWithWord" + i, -6 + 2 * i, 2, wolves.transform);
            wolf.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1);
            Armature("Wolf", -6 + 2 * i, 2, wolf.transform);
            Armature("Word", -6 + 2 * i, 2, wolf.transform);
            Obj("EffectPos", -6 + 2 * i, 1, wolf.transform);
            Obj("StoneHumanPos", -6 + 2 * i, 0, wolf.transform);
        }
        Loader(Host("WolfGame", "Scene_AudioPlayer", "HumanAudioPlayer", "WolfAudioPlayer", "WordAudioPlayer"), "WolfGame", null,
            Numbered("word", 0, 6).Concat(Touches()).Concat(new[] { "lanbetro_start", "lanbetro_end", "wolf2", "wolf5", "human1", "human2", "human4", "humanRight", "wordHide" }));
        // Each wolf's word plays clips 1 + 3k to 3 + 3k for word k.
        System.Func<string, GameObject> wolfOf = word => Enumerable.Range(0, 7).Select(i => wolves.transform.Find("WolfWithWord" + i).gameObject)
            .First(w => (int.Parse(Last(w.transform.Find("Word").gameObject)) - 1) / 3 == int.Parse(word.Substring(4)));
        // The same word arithmetic as the water game applies here. For example, "word5" matches a
        // Word armature on clip 16 to 18, since (16 - 1) / 3 = 5.
        PlayRounds(Numbered("word", 0, 6).ToArray(), 7, "touch_fault", wolfOf, word => wolfOf(word == "word0" ? "word1" : "word0"));
        EndsInLoading(gameOver);
    }

    [Fact]
    public void DeerGameEndsInLoadingAfterEightRightBubbles()
    {
        MainCamera();
        GameObject gameOver = Obj("GameOver_new_1");
        Armature("jingling", -6, -3);
        Armature("xiaolu", 6, -3);
        GameObject bubbles = Obj("qp");
        // Bubbles qp1 to qp8 sit 2 units apart at x = -7 to 7.
        for (int i = 1; i <= 8; i++) Armature("qp" + i, -9 + 2 * i, 2, bubbles.transform, true);
        // The three child points pos-normal, pos-first and pos-second are found by name under pos.
        GameObject pos = Obj("pos");
        Obj("pos-normal", -4, 0, pos.transform);
        Obj("pos-first", 0, 1, pos.transform);
        Obj("pos-second", 4, 0, pos.transform);
        // This Loader call also takes the guangqiu and hpSlider armatures as trailing arguments,
        // after the clip list.
        Loader(Host("DeerGame", "audioPlayer", "miqiuAudio", "hpAudio", "xiaoluAudio", "qipaoAudio", "guangqiuAudio"), "DeerGame", null,
            Syllables.Concat(Touches()).Concat(new[] { "lanbetro_start", "lanbetro_end", "miqiu10", "miqiu11", "miqiu12", "miqiu13",
                "hp1", "hp11", "xiaolu3", "qipao2", "qipao3", "qipao4", "qipaoshow", "addHp" }),
            Armature("guangqiu", -4, 0), Armature("hpSlider", 0, 4));
        // The bubble of index v (1 to 8) plays clips 4v - 3 to 4v; v counts in this game's order.
        string[] order = { "audio_da", "audio_di", "audio_lu", "audio_lv", "audio_ni", "audio_nv", "audio_tu", "audio_ti" };
        // order, not Syllables, sets v here. For example, audio_lu has IndexOf 2, so v = 3, and a
        // bubble on any clip from 9 to 12 gives (clip + 3) / 4 = 3.
        System.Func<string, GameObject> bubbleOf = sound => Enumerable.Range(1, 8).Select(i => bubbles.transform.Find("qp" + i).gameObject)
            .First(b => (int.Parse(Last(b)) + 3) / 4 == System.Array.IndexOf(order, sound) + 1);
        // In this game the third argument is qipao3, where the other picture games pass
        // touch_fault.
        PlayRounds(order, 8, "qipao3", bubbleOf, sound => bubbleOf(sound == order[0] ? order[1] : order[0]));
        EndsInLoading(gameOver);
    }

    [Fact]
    public void AppleGameEndsInLoadingAfterEightRightApples()
    {
        MainCamera();
        GameObject gameOver = Obj("GameOver_new_1");
        Armature("lanbetro", -7, -3);
        GameObject tree = Obj("Apples");
        // Apples pg_1 to pg_8 hang at x = -7 to 7, and basket slots apple_1 to apple_8 are placed
        // below.
        for (int i = 1; i <= 8; i++) Armature("pg_" + i, -9 + 2 * i, 2, tree.transform, true);
        GameObject basket = Obj("lan", 5, -3);
        for (int i = 1; i <= 8; i++) Obj("apple_" + i, 5, -3, basket.transform);
        string[] words = { "audio_ba", "audio_bo", "audio_fa", "audio_fu", "audio_ma", "audio_mo", "audio_pa", "audio_pi" };
        Loader(Host("AppleGame", "audioPlayer", "appleAudio"), "AppleGame", null,
            words.Concat(Touches()).Concat(new[] { "lanbetro_start", "lanbetro_end", "touchAudio", "appleShowAudio", "appleAudioDown", "appleAudioInLan" }));
        // Apple type t (the word's place, from 1) idles on this clip before any tap.
        string[] idle = { "28", "32", "8", "4", "16", "12", "20", "24" };
        // Two frames pass before any clip is read, because the type lookup below needs every apple
        // to already show one of the idle clips.
        EngineHost.Step();
        EngineHost.Step();
        GameObject[] apples = Enumerable.Range(1, 8).Select(i => tree.transform.Find("pg_" + i).gameObject).ToArray();
        // Worked example: an apple idling on "8" has idle index 2, so its word is words[2],
        // audio_fa. A clip missing from idle gives IndexOf -1, and indexing with it throws.
        string[] typeWord = apples.Select(a => words[System.Array.IndexOf(idle, Last(a))]).ToArray();
        // The word-to-apple map is fixed from this single snapshot, not re-read each round. When
        // two apples share a word, IndexOf returns the first one.
        System.Func<string, GameObject> appleOf = word => apples[System.Array.IndexOf(typeWord, word)];
        PlayRounds(words, 8, "touch_fault", appleOf, word => appleOf(word == words[0] ? words[1] : words[0]));
        EndsInLoading(gameOver);
    }
}
