using UnityEngine;
using UnityEngine.SceneManagement;

public class WuKongReturn : MonoBehaviour
{
    public Texture _pic;
    GUIStyle _style = new GUIStyle();
    // Use this for initialization
    void Start()
    {
        _pic = Resources.Load<Texture>("Load/return_main");
        CommonData.curGameName = "WuKongMainMenu";
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        // Drawn at (25,135) at 80% of the texture size. Clicking loads Loading while curGameName
        // holds WuKongMainMenu.
        if (GUI.Button(new Rect(25, 135, _pic.width * 0.8f, _pic.height * 0.8f), _pic, _style))
        {
            SceneManager.LoadScene("Loading");
        }
    }
}
