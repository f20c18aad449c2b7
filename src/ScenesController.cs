/*
 * Plain singleton that picks the scene after a writing level. It reads the level number from the
 * digits in the active scene's name and loads the next numbered write scene. Once the next number
 * would reach 38, it loads the Loading scene with Main_Scene as the target instead.
 */
using UnityEngine;
using System.Text.RegularExpressions;
public class ScenesController {

	private static ScenesController _instance;
    private int m_ChangeTimesIndex = 0;

    public static ScenesController GetInstance() {
		if (_instance == null) {
			_instance = new ScenesController ();
		}
		return _instance;
	}
	int[] m_JumpOtherLevel = {3,6,10,14,17,20,23,27,29,32,35,38,43,47};
	string[] m_JumpOtherScenes = {"开场动画1", "开场动画2", "开场动画3", "开场动画4", "开场动画5", "开场动画6", "开场动画7", "开场动画18", "开场动画9", "开场动画10", "开场动画11", "开场动画12", "开场动画13", "开场动画14"};
    public void ChangeScene()
    {
        int level = GetSceneLevel();

		bool isKeepWriting = IsKeepWriting(level);

        if (level + 1 < 38)
        {
			string sceneName = "writescene_" + (level+1);
			LevelManager.getInstance ().LoadNextScene (sceneName);
        }
        else
        {
            CommonData.curGameName = "Main_Scene";
            UnityEngine.SceneManagement.SceneManager.LoadScene("Loading");
        }
    }

    private int GetSceneLevel()
    {
        string sceneName = UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
        // Removing every non-digit turns a name like writescene_12 into 12. A name with no digits
        // makes int.Parse throw.
        string pattern = @"\D"; //正则表达
        string result = Regex.Replace(sceneName, pattern, string.Empty);
        return int.Parse (result);
    }

	/// <summary>
	/// Returns false when the level is in m_JumpOtherLevel, storing the match's position in
	/// m_ChangeTimesIndex; otherwise it returns true.
	/// </summary>
	private bool IsKeepWriting(int currentLevel)
	{
        Debug.Log(currentLevel);
		bool result = true;
		for (int i = 0; i < m_JumpOtherLevel.Length; i++) {
			if (m_JumpOtherLevel [i] == currentLevel) {
				result = false;
				m_ChangeTimesIndex = i;
				break;
			}
		}
		foreach (int i in m_JumpOtherLevel) {
			if (i == currentLevel) {
				result = false;
				break;
			}
			else {
				result = true;
			}
		}


		return result;
	}
}
