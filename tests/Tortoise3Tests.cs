/*
 * Runs tortoise game 3 from the scene that Tortoise3Scene.Build makes. It learns which sound is
 * asked from log lines that begin with "[audio] ", then taps one wrong bubble and seven right
 * ones. It finishes by checking that game over shows before the switch to Loading.
 */
using System.Linq;
using DragonBones;
using UnityEngine;
using Xunit;

public class Tortoise3Tests : SceneTest
{
    // The normal clip that each bubble plays for the sound it carries.
    static readonly string[,] NormalClip = { { "au_zi", "1" }, { "au_zhi", "5" }, { "au_ci", "9" }, { "au_chi", "13" }, { "au_si", "17" }, { "au_shi", "21" }, { "au_ri", "25" } };

    /// <summary>
    /// "[audio] " is eight characters, so the Substring(8) calls below recover the bare clip name.
    /// </summary>
    static readonly string[] Sounds = Enumerable.Range(0, 7).Select(i => "[audio] " + NormalClip[i, 0]).ToArray();

    /// <summary>
    /// Finds the one bubble that last played the normal clip for this sound. Single throws if no
    /// bubble, or more than one, shows that clip.
    /// </summary>
    static GameObject BubbleFor(string sound)
    {
        string clip = Enumerable.Range(0, 7).Where(i => NormalClip[i, 0] == sound).Select(i => NormalClip[i, 1]).Single();
        return Enumerable.Range(1, 7).Select(i => GameObject.Find("tortoise_3_bubble_" + i))
            .Single(b => b.GetComponent<UnityArmatureComponent>().animation.lastAnimationName == clip);
    }

    [Fact]
    public void PlaysThroughTheLoaderToTheLoadingScene()
    {
        Tortoise3Scene.Build();
        GameObject gameOver = GameObject.Find("GameOver_new_1");
        // The first sound is read from the start of the log, and game over must still be hidden at
        // that point.
        string sound = Await(0, Sounds).Substring(8);
        Assert.False(gameOver.activeSelf);

        GameObject wrong = Enumerable.Range(1, 7).Select(i => GameObject.Find("tortoise_3_bubble_" + i)).First(b => b != BubbleFor(sound));
        int mark = Mark;
        EngineHost.Tap(wrong);
        // After a wrong tap, the same sound is asked again.
        Assert.Equal("[audio] " + sound, Await(mark, Sounds));
        Assert.Contains("[audio] audio_character_3", Since(mark));

        for (int right = 0; right < 7; right++)
        {
            mark = Mark;
            EngineHost.Tap(BubbleFor(sound));
            // A right tap logs audio_character_2. The first six right taps are each followed by
            // the next sound, while the seventh is followed by tortoise_3_end.
            string next = right < 6 ? Await(mark, Sounds) : Await(mark, "[audio] tortoise_3_end");
            Assert.Contains("[audio] audio_character_2", Since(mark));
            sound = next.Substring(8);
        }
        Assert.True(EngineHost.RunUntil(() => gameOver.activeSelf, 5));
        // Game over shows before the scene change, so the active scene is checked to still differ
        // from Loading at that moment.
        Assert.NotEqual("Loading", Scene);
        AwaitScene("Loading", 6);
        Assert.Equal("Main_Scene", CommonData.curGameName);
        NoErrors();
    }
}
