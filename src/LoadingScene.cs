using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The script of the Loading scene: every game sets CommonData.curGameName before it loads
/// Loading, and this loads the scene that the name gives.
/// </summary>
public class LoadingScene : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene(CommonData.curGameName);
    }
}
