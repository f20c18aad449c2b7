using UnityEngine;

/// <summary>
/// Loads from Resources by a path that carries the file's extension, such as
/// "Audios/english_level1_scene2/apple.mp3"; Resources.Load takes the path without it.
/// </summary>
public class ResourcesUtil
{
    public static T Load<T>(string path) where T : Object
    {
        return Resources.Load<T>(System.IO.Path.ChangeExtension(path, null));
    }
}
