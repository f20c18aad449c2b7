/*
 * Wraps one tappable object together with a back bubble armature and a word armature, and drives
 * both by numeric animation names. InitShow picks a block of names from WordIndex, and each later
 * call plays the current name plus one or two.
 */
using UnityEngine;
using DragonBones;

public class FirstGameWater
{
    private int m_wordIndex;
    /// <summary>
    /// Both setters work one way only: IsTouchTrue ignores writes once it is true, and
    /// CurrentGameObject ignores writes once it is set.
    /// </summary>
    private bool isTouchTrue;
    private GameObject m_currentGameObject;
    private UnityArmatureComponent m_backObject;
    private UnityArmatureComponent m_wordObject;

    public FirstGameWater()
    {
    }

    public FirstGameWater(GameObject obj, int index, UnityArmatureComponent backObj, UnityArmatureComponent wordObj)
    {
        m_currentGameObject = obj;
        m_wordIndex = index;
        BackObject = backObj;
        WordObject = wordObj;
    }

    #region Default Get And Set

    public int WordIndex
    {
        get { return m_wordIndex; }
        set { m_wordIndex = value; }
    }

    public bool IsTouchTrue
    {
        get { return isTouchTrue; }
        set
        {
            if (!isTouchTrue)
            {
                isTouchTrue = value;
            }
        }
    }

    public GameObject CurrentGameObject
    {
        get
        {
            return m_currentGameObject;
        }
        set
        {
            if (m_currentGameObject == null)
            {
                m_currentGameObject = value;
            }
        }
    }

    public UnityArmatureComponent BackObject
    {
        get { return m_backObject; }
        set { m_backObject = value; }
    }

    public UnityArmatureComponent WordObject
    {
        get { return m_wordObject; }
        set { m_wordObject = value; }
    }
    #endregion

    /// <summary>
    /// 根据word获取自身的ID,展示不同的内容
    /// </summary>
    public void InitShow()
    {
        // Each index owns five back names and three word names, so index 2 starts on back 11 and
        // word 7.
        var backDes = 1 + m_wordIndex * 5;
        var wordDes = 1 + m_wordIndex * 3;
        BackObject.animation.Play(backDes.ToString());
        WordObject.animation.Play(wordDes.ToString());
    }

    /// <summary>
    /// 点击到相应物体之后的表现(word和背景泡泡进行对应展示)
    /// </summary>
    public void FirstGameTouchTrue()
    {
        // From back 1, a correct tap plays 3 and HideBackObject then plays 4, while a wrong tap
        // plays 2. The word steps by one either way.
        var backDes = int.Parse(BackObject.animation.lastAnimationName)+ 2;
        var wordDes = int.Parse(WordObject.animation.lastAnimationName) + 1;
        BackObject.animation.Play(backDes.ToString());
        WordObject.animation.Play(wordDes.ToString());
    }

    /// <summary>
    /// 点击物体失败之后的表现(一个抖动，背景泡泡展示一个破碎)
    /// </summary>
    public void FirstGameTouchFalse()
    {
        // Back plays the name directly after the current one, which is the name a correct tap
        // skips.
        var backDes = int.Parse(BackObject.animation.lastAnimationName)+ 1;
        var wordDes = int.Parse(WordObject.animation.lastAnimationName) + 1;
        BackObject.animation.Play(backDes.ToString());
        WordObject.animation.Play(wordDes.ToString());
    }

    /// <summary>
    /// 物体重新出现的表现（恢复点击，word复原）
    /// </summary>
    public void FirstGameReshow()
    {
        // Re-enables the BoxCollider, so the object must carry one; the word moves to its next
        // name, for example from 2 to 3.
        CurrentGameObject.GetComponent<BoxCollider>().enabled = true;

        var wordDes = int.Parse(WordObject.animation.lastAnimationName) + 1;
        WordObject.animation.Play(wordDes.ToString());
    }

    /// <summary>
    /// 隐藏泡泡，在点击成功之后播放的泡泡消失的特效
    /// </summary>
    public void HideBackObject()
    {
        var backDes = int.Parse(BackObject.animation.lastAnimationName) + 1;
        BackObject.animation.Play(backDes.ToString());
    }
}
