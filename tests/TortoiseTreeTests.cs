/*
 * Plays tortoise games 1 and 2 and ancient-tree games 2 and 3 through Loader with unparented audio
 * players. Each test finds the right target by comparing armature clip names with a table from
 * sound to clip. In the first three tests the match is made on the tapped object itself, and in
 * the last it is made on a glyph beside the mouse.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Tortoise games 1 and 2, ancient-tree games 2 and 3.</summary>
public class TortoiseTreeTests : SceneTest
{
    static string Last(GameObject go) { return go.GetComponent<DragonBones.UnityArmatureComponent>().animation.lastAnimationName; }

    /// <summary>
    /// This order is the sound list given to PlayRounds in both tortoise tests.
    /// </summary>
    static readonly string[] SevenSounds = { "au_si", "au_shi", "au_zi", "au_zhi", "au_ri", "au_ci", "au_chi" };

    /// <summary>
    /// The clip names both tortoise tests share: au_game_begin, the seven sounds, the numbered
    /// audioCommon_wrong clips from 1 to 6 and the numbered audioCommon_right clips from 1 to 5.
    /// </summary>
    static IEnumerable<string> Common()
    {
        return new[] { "au_game_begin" }.Concat(SevenSounds).Concat(Numbered("audioCommon_wrong", 1, 6)).Concat(Numbered("audioCommon_right", 1, 5));
    }

    /// <summary>
    /// Unlike a host parent, these players are created with no parent and passed to Loader as the
    /// last argument.
    /// </summary>
    static GameObject[] Players(params string[] names) { return names.Select(n => Player(n)).ToArray(); }

    [Fact]
    public void Tortoise1EndsInLoadingAfterSevenRightTortoises()
    {
        MainCamera();
        GameObject gameOver = Obj("GameOver_new_1");
        Armature("tortoise_1_carve", 0, 3);
        for (int i = 1; i <= 7; i++)
        {
            // Seven columns stand 2 units apart at x = -6 to 6. Shells and characters are at y =
            // 0, and circles and finished glyphs are at y = 3.
            Armature("tortoise_1_shell_" + i, -8 + 2 * i, 0);
            Armature("character_" + i, -8 + 2 * i, 0, null, true);
            Armature("tortoise_1_circle_" + i, -8 + 2 * i, 3);
            Armature("tortoise_1_character_finished_" + i, -8 + 2 * i, 3);
        }
        Loader("tortoise_1_all", null, Common().Concat(new[] { "tortoise_1_bg", "tortoise_1_end", "shell_open",
            "tortoise_1_click_right", "tortoise_1_click_wrong", "circle_show", "carve_magic" }), Players("audioPlayer", "audioPlayerBg"));
        // The normal clip of the tortoise that carries each sound.
        Dictionary<string, string> normal = new Dictionary<string, string> {
            { "au_zi", "1" }, { "au_zhi", "7" }, { "au_chi", "13" }, { "au_ci", "19" }, { "au_shi", "25" }, { "au_si", "31" }, { "au_ri", "37" } };
        // Matches the exact clip string, so a tortoise is found only while it shows its normal
        // clip. For example, au_ci needs a character that last played "19".
        System.Func<string, GameObject> tortoiseOf = sound => Enumerable.Range(1, 7).Select(i => GameObject.Find("character_" + i)).First(c => Last(c) == normal[sound]);
        // The wrong target is au_zi's tortoise, or au_zhi's when au_zi is the one asked.
        PlayRounds(SevenSounds, 7, "audioCommon_wrong", tortoiseOf, sound => tortoiseOf(sound == "au_zi" ? "au_zhi" : "au_zi"));
        EndsInLoading(gameOver);
    }

    [Fact]
    public void Tortoise2LoadsScene3AfterTheSeventhRoad()
    {
        MainCamera();
        for (int i = 1; i <= 7; i++) Obj("Road_" + i).AddComponent<SpriteRenderer>();
        // Only three characters serve seven sounds. Each has a maze path running from (0, -2) to
        // its own column at x = -4, 0 or 4, ending at y = 2.
        for (int i = 1; i <= 3; i++)
        {
            Armature("tortoise_2_character_" + i, -4 + 4 * (i - 1), 3, null, true);
            iTweenPath path = Obj("maze_path_" + i).AddComponent<iTweenPath>();
            path.pathName = "maze_path_" + i;
            path.nodes.AddRange(new[] { new Vector3(0, -2, 0), new Vector3(-4 + 4 * (i - 1), 0, 0), new Vector3(-4 + 4 * (i - 1), 2, 0) });
        }
        GameObject lanbetro = Armature("tortoise_2_lanbetro", 0, -4);
        Loader(lanbetro, "tortoise_2_all", null, Common().Concat(new[] { "tortoise_2_bg", "tortoise_2_click_right", "tortoise_2_click_wrong", "tortoise_2_walk" }),
            Players("audioPlayer", "audioPlayerBg", "audioPlayerCircle"));
        Dictionary<string, string> normal = new Dictionary<string, string> {
            { "au_zi", "1" }, { "au_zhi", "5" }, { "au_si", "9" }, { "au_shi", "13" }, { "au_ci", "17" }, { "au_chi", "21" }, { "au_ri", "25" } };
        GameObject[] characters = Enumerable.Range(1, 3).Select(i => GameObject.Find("tortoise_2_character_" + i)).ToArray();
        // With three characters, the right one is whichever shows the normal clip for the sound,
        // and the wrong one is any character that does not.
        PlayRounds(SevenSounds, 7, "audioCommon_wrong", sound => characters.First(c => Last(c) == normal[sound]),
            sound => characters.First(c => Last(c) != normal[sound]));
        // This game ends by loading scene_3 rather than through a game-over object.
        AwaitScene("scene_3");
        NoErrors();
    }

    [Fact]
    public void AncientTree2EndsInLoadingAfterEightRightBubbles()
    {
        MainCamera();
        GameObject gameOver = Obj("GameOver_new_1");
        foreach (string name in new[] { "ancientTree_jiujiu", "heat_ball", "ancientTrees_deer", "ancientTree_energy", "ancientTree_jiujiu_blood" }) Armature(name, 0, -3);
        // Four bubbles stand at x = -3 to 6, 3 units apart, for six sounds.
        for (int i = 1; i <= 4; i++) Armature("ancientTree_2_bubble_" + i, -6 + 3 * i, 2, null, true);
        string[] sounds = { "audio_ji", "audio_qi", "audio_xi", "audio_xu", "audio_qu", "audio_ju" };
        Loader("ancientTree_all_2", null, new[] { "lanbetroBegin" }.Concat(sounds).Concat(Numbered("audioCommon_wrong", 1, 6)).Concat(Numbered("audioCommon_right", 1, 5))
            .Concat(new[] { "game_end", "ancientTree_2_bg", "bubble_round", "common_touch", "emerge_fly", "bubble_2", "bubble_3", "qq_blood_1", "qq_blood_11",
                "miqiu_10", "miqiu_11", "miqiu_12", "miqiu_13", "heat_2", "deer_3" }), Players("audioPlayer", "audioPlayerBg"));
        Dictionary<string, string> normal = new Dictionary<string, string> {
            { "audio_ji", "45" }, { "audio_qi", "33" }, { "audio_xi", "25" }, { "audio_qu", "9" }, { "audio_xu", "5" }, { "audio_ju", "1" } };
        GameObject[] bubbles = Enumerable.Range(1, 4).Select(i => GameObject.Find("ancientTree_2_bubble_" + i)).ToArray();
        // Eight right answers are asked from six sounds, so some sounds come up twice. Each round
        // the lookup is re-read from the bubbles' current clips.
        PlayRounds(sounds, 8, "audioCommon_wrong", sound => bubbles.First(b => Last(b) == normal[sound]), sound => bubbles.First(b => Last(b) != normal[sound]));
        EndsInLoading(gameOver);
    }

    [Fact]
    public void AncientTree3EndsInLoadingAfterEightMiceHit()
    {
        MainCamera();
        GameObject gameOver = Obj("GameOver_new_1");
        Obj("ancientTree_mouses");
        Obj("ancientTree_3_characters");
        for (int i = 1; i <= 8; i++)
        {
            // Mouse i and glyph i share x = -9 + 2i. The mouse sits at y = 0 and the glyph at y =
            // 2.
            Armature("ancientTree_mouse" + i, -9 + 2 * i, 0, null, true);
            Armature("ancientTree_3_character" + i, -9 + 2 * i, 2);
        }
        string[] sounds = { "audio_ji", "audio_qi", "audio_xi", "audio_ge", "audio_ke", "audio_he", "audio_hu", "audio_ku" };
        Loader("ancientTree_all_3", null, new[] { "lanbetroBegin" }.Concat(sounds).Concat(Numbered("audioCommon_wrong", 1, 6)).Concat(Numbered("audioCommon_right", 1, 5))
            .Concat(new[] { "ancientTree_3_bg", "appear_3", "mouse_4", "mouse_5", "mouse_6", "mouse_2", "ancientTree_3_end" }), Players("audioPlayer", "audioPlayerBg"));
        // The idle clip of the glyph above the mouse that carries each sound.
        Dictionary<string, string> normal = new Dictionary<string, string> {
            { "audio_ji", "45" }, { "audio_qi", "33" }, { "audio_xi", "25" }, { "audio_ge", "29" }, { "audio_ku", "37" }, { "audio_ke", "41" }, { "audio_hu", "49" }, { "audio_he", "53" } };
        // Worked example: for audio_ge the table gives "29". If ancientTree_3_character4 last
        // played "29", the mouse returned is ancientTree_mouse4.
        System.Func<string, GameObject> mouseOf = sound => GameObject.Find("ancientTree_mouse" +
            Enumerable.Range(1, 8).First(i => Last(GameObject.Find("ancientTree_3_character" + i)) == normal[sound]));
        // The wrong target is the mouse of a sound other than the one asked, taken from the
        // table's keys.
        PlayRounds(sounds, 8, "mouse_6", mouseOf, sound => mouseOf(normal.Keys.First(k => k != sound && mouseOf(k) != null)));
        EndsInLoading(gameOver);
    }
}
