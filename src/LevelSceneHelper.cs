/*
 * Static helpers that keep the current level's id, star count and an update flag, and switch
 * scenes through Unity's SceneManager.
 */
using UnityEngine.SceneManagement;
using LitJson;
using UnityEngine;

public class LevelSceneHelper {

    public static int LevelId { get; set; }
    public static int Star = 0;
    public static bool isUpdateLevelStatus = false;

    /// <summary>
    /// Loads by name in single mode, whatever the immediately argument is.
    /// </summary>
    public static void LoadScene(string sceneName, bool immediately = true)
    {
        SceneManager.LoadScene(sceneName);
    }

    public static void LoadVideoAndScene(string videoName, string sceneName)
    {
        LoadScene(sceneName);
    }
    
    public static void Complete()
    {
        Debug.Log("游戏完成");
    }
}
