using UnityEngine;
using UnityEngine.SceneManagement;

public class CommonReturn : MonoBehaviour
{
    public Texture _pic;
    GUIStyle _style = new GUIStyle();
    void Start()
    {
        _pic = Resources.Load<Texture>("Load/return_main");
        CommonData.curGameName = "Main_Scene";
    }


    void Update()
    {

    }

    void OnGUI()
    {
        // Drawn 25 px from the top-left at 80% of the texture size, with an empty style so only
        // the texture shows.
        if (GUI.Button(new Rect(25, 25, _pic.width * 0.8f, _pic.height * 0.8f), _pic, _style))
        {
            SceneManager.LoadScene("Loading");
        }
    }
}
