// The start: a short console host that plays the engine's part for one game, tortoise_3_all.
// It builds the objects that the game looks up (the scene that Unity would load), adds the loader
// with its parameters, and runs the frame loop. Commands on standard input, one a line:
//   tap <object name>     press and release on the object
//   wait <seconds>        let game time pass
// At the end of the input it runs on until the game loads another scene, or 120 s have passed.
// Usage: dotnet run --project example [-- --seed N]
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
    public static int Main(string[] args)
    {
        if (args.Length == 2 && args[0] == "--seed") UnityEngine.Random.InitState(int.Parse(args[1]));
        Tortoise3Scene.Build();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length < 2) continue;
            if (words[0] == "wait") EngineHost.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
            else if (words[0] == "tap")
            {
                GameObject target = GameObject.Find(words[1]);
                if (target == null) Console.WriteLine("no active object named " + words[1]);
                else EngineHost.Tap(target);
            }
            else Console.WriteLine("unknown command: " + words[0]);
        }
        string scene = SceneManager.GetActiveScene().name;
        EngineHost.RunUntil(() => SceneManager.GetActiveScene().name != scene, 120);
        return 0;
    }
}

/// <summary>The objects of the tortoise_3_all scene, built as the scene would hold them.</summary>
public static class Tortoise3Scene
{
    public static readonly string[] Clips = {
        "au_game_begin", "au_si", "au_shi", "au_zi", "au_zhi", "au_ri", "au_ci", "au_chi",
        "audioCommon_wrong1", "audioCommon_wrong2", "audioCommon_wrong3", "audioCommon_wrong4", "audioCommon_wrong5", "audioCommon_wrong6",
        "audioCommon_right1", "audioCommon_right2", "audioCommon_right3", "audioCommon_right4", "audioCommon_right5",
        "tortoise_3_bg", "audio_character_2", "audio_character_3", "audio_character_4", "audio_chain_3", "audio_chain_2", "tortoise_3_end" };

    public static LanbetroMonoBehaviour Build()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        new GameObject("GameOver_new_1");
        for (int i = 1; i <= 3; i++) new GameObject("tortoise_3_chain_" + i);
        for (int i = 1; i <= 7; i++)
        {
            GameObject bubble = new GameObject("tortoise_3_bubble_" + i);
            bubble.transform.position = new Vector3(-6 + 2 * (i - 1), 1, 0);
            bubble.AddComponent<DragonBones.UnityArmatureComponent>();
            bubble.AddComponent<BoxCollider>().size = new Vector3(1.5f, 1.5f, 1);
            GameObject chain = new GameObject("chain_" + i);
            chain.transform.position = new Vector3(-6 + 2 * (i - 1), 3, 0);
            chain.AddComponent<DragonBones.UnityArmatureComponent>();
        }
        List<ObjectParam> objects = new List<ObjectParam>();
        foreach (string player in new[] { "audioPlayer", "audioPlayerBg" })
        {
            GameObject go = new GameObject(player);
            go.AddComponent<AudioSource>();
            objects.Add(new ObjectParam { name = player, value = go });
        }
        foreach (string clip in Clips)
            objects.Add(new ObjectParam { name = clip, value = AudioClip.Create(clip, 44100, 1, 44100, false) });
        LanbetroMonoBehaviour loader = new GameObject("tortoise_3_all").AddComponent<LanbetroMonoBehaviour>();
        loader.scriptName = "tortoise_3_all";
        loader.valueParams = new ValueParam[0];
        loader.objectParams = objects.ToArray();
        return loader;
    }
}
