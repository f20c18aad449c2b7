/*
 * Holds one tappable sword: its armature, a touch flag and an integer type. ReshowJian plays an
 * animation chosen by JianType, using a different type-to-name mapping from the apple one, and
 * turns the BoxCollider on the armature's object back on.
 */
using DragonBones;
using UnityEngine;

public class BaoJian
{
    private UnityArmatureComponent m_jianAnimation;
    private bool m_isTouchTrue;

    private int m_JianType;

    public UnityArmatureComponent JianAnimation
    {
        set { m_jianAnimation = value; }
        get { return m_jianAnimation; }
    }
    public bool IsTouchTrue
    {
        set { m_isTouchTrue = value; }
        get { return m_isTouchTrue; }
    }
    public int JianType
    {
        set { m_JianType = value; }
        get { return m_JianType; }
    }

    public void ReshowJian()
    {

        string aniName = string.Empty;
        // Each type from 1 to 8 maps to one name; for example, type 1 plays 7 and type 3 plays 27.
        switch (JianType)
        {
            case 1:
                aniName = "7";
                break;
            case 2:
                aniName = "3";
                break;
            case 3:
                aniName = "27";
                break;
            case 4:
                aniName = "31";
                break;
            case 5:
                aniName = "19";
                break;
            case 6:
                aniName = "23";
                break;
            case 7:
                aniName = "15";
                break;
            case 8:
                aniName = "11";
                break;
        }
        m_jianAnimation.animation.Play(aniName, -1);
        // GetComponent must find a BoxCollider on this object, or this line throws.
        m_jianAnimation.gameObject.GetComponent<BoxCollider>().enabled = true;
    }
}
