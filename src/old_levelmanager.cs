/*
 * Fits an orthographic camera to the screen by scaling a shared pixels-per-unit value against a
 * native height. It also tracks scene loading through one lazily created LevelManager, whose load
 * methods record the current level name before asking SceneManager to load it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PixelPerfectCamera : MonoBehaviour
{
    public Vector2 nativeResolution = new Vector2(1136, 640);

    /// <summary>
    /// pixelToUnit and scale are static, so every PixelPerfectCamera shares them and each Awake
    /// starts from the values the previous one left.
    /// </summary>
    static public float pixelToUnit = 100f;
    static public float scale = 1f;

    private void Awake ()
    {
        var camera = GetComponent<Camera>();

        if (camera.orthographic)
        {
            // Example, first Awake at height 1280: scale is 1280/640 = 2, pixelToUnit becomes 200,
            // and the half-height 640/200 gives a size of 3.2 units.
            // The previous Awake's scale is taken out first, so it does not compound.
            pixelToUnit /= scale;
            scale = Screen.height / nativeResolution.y;
            pixelToUnit *= scale;
            // Screen.height / 2 is integer division, so an odd height such as 1281 is halved to
            // 640.
            camera.orthographicSize = (Screen.height / 2) / pixelToUnit;
        }
    }
}

public enum LevelRunType
{
    UnZip = 0,
    Folder = 1,
    AssetBundle = 2
}

public class LevelManager
{
    private static LevelManager _instance = null;
    public LevelManager() { }

    public static LevelManager getInstance()
    {
        if (_instance == null)
        {
            _instance = new LevelManager();
        }

        return _instance;
    }

    public LevelRunType RunType { get; set; }
    public string GamePath { get; set; }

    public string CurLevelName { get; private set; }
    public string NextLevelName { get; set; }

    public string VideoName { get; private set; }

    public void LoadNextScene(string levelName)
    {
        NextLevelName = levelName;
        CurLevelName = NextLevelName;
        SceneManager.LoadScene(NextLevelName);
    }

    /// <summary>
    /// Loads whatever NextLevelName was set beforehand.
    /// </summary>
    public void LoadNextScene()
    {
        CurLevelName = NextLevelName;
        SceneManager.LoadScene(NextLevelName);
    }

    public void LoadVideoScene(string videoName, string nextLevelName)
    {
        // Only nextLevelName is loaded; CurLevelName is left unchanged.
        SceneManager.LoadScene(nextLevelName);
    }
}
