/*
 * Holds one tappable apple: its DragonBones armature, the position it was shown at, and an integer
 * type. It builds point lists that AppleGame steps through to move the apple, either a straight
 * drop or a curved flight toward a target, both starting at ShowPosition. ReshowApple puts the
 * apple back at ShowPosition at full scale and plays an animation chosen by AppleType.
 */
using DragonBones;
using System.Collections.Generic;
using UnityEngine;

public class Apple
{
    private UnityArmatureComponent m_appleAnimation;
    private bool m_isTouchTrue;
    /// <summary>
    /// Both paths start here, and ReshowApple moves the apple back here.
    /// </summary>
    private Vector3 m_showPosition;

    private int m_AppleType;

    public UnityArmatureComponent AppleAnimation
    {
        set { m_appleAnimation = value; }
        get { return m_appleAnimation; }
    }
    public bool IsTouchTrue
    {
        set { m_isTouchTrue = value; }
        get { return m_isTouchTrue; }
    }
    public Vector3 ShowPosition
    {
        set { m_showPosition = value; }
        get { return m_showPosition; }
    }
    public int AppleType
    {
        set { m_AppleType = value; }
        get { return m_AppleType; }
    }

    /// <summary>
    /// orderPos is only read for the flight path; the drop ignores it.
    /// </summary>
    public List<Vector3> GetAppleActionPath(bool isDown, Vector3 orderPos = new Vector3())
    {
        List<Vector3> actionList = new List<Vector3>();
        if(isDown)
        {
            actionList = GetAppleDownPath();            
        }
        else
        {
            actionList = GetAppleFlyPath(orderPos);
        }
        return actionList;
    }

    private List<Vector3> GetAppleDownPath()
    {
        List<Vector3> actionList = new List<Vector3>();
        // Keeps x and z and lerps y down to -3 with t = i/100, so the list has 100 points, from t
        // 0 to 0.99.
        Vector3 endPos = new Vector3(m_showPosition.x, -3, m_showPosition.z);
        for (int i = 0; i < 100; i++)
        {
            Vector3 startPoint = Vector3.Lerp(m_showPosition, endPos, i / 100.0f);
            actionList.Add(startPoint);
        }
        return actionList;
    }

    private List<Vector3> GetAppleFlyPath(Vector3 orderPos)
    {
        List<Vector3> actionList = new List<Vector3>();
        // This corner, at the target's x but the start's height, is the control point of a
        // quadratic Bezier curve.
        Vector3 minPos = new Vector3(orderPos.x, m_showPosition.y, m_showPosition.z);
        for (int i = 0; i < 100; i++)
        {
            Vector3 startPoint = Vector3.Lerp(m_showPosition, minPos, i / 100.0f);
            Vector3 midPoint = Vector3.Lerp(minPos, orderPos, i / 100.0f);
            // Lerping between two lerps at the same t is de Casteljau's construction, so the path
            // leaves horizontally toward minPos and bends toward orderPos; at i = 50 it gives 0.25
            // start + 0.5 corner + 0.25 target.
            Vector3 inLerpPos = Vector3.Lerp(startPoint, midPoint, i / 100.0f);
            actionList.Add(inLerpPos);
        }
        return actionList;
    }

    public void ReshowApple()
    {
        // Scale is reset because AppleGame shrinks a moved apple to zero when its path ends.
        m_appleAnimation.gameObject.transform.localScale = Vector3.one;
        m_appleAnimation.gameObject.transform.position = m_showPosition;
        string aniName = string.Empty;
        // For type 1 this plays 27; when it completes, AppleGame plays 28, the loop that
        // InitAppleShowAnimation started type 1 with.
        switch (AppleType)
        {
            case 1:
                aniName = "27";
                break;
            case 2:
                aniName = "31";
                break;
            case 3:
                aniName = "7";
                break;
            case 4:
                aniName = "3";
                break;
            case 5:
                aniName = "15";
                break;
            case 6:
                aniName = "11";
                break;
            case 7:
                aniName = "19";
                break;
            case 8:
                aniName = "23";
                break;
        }        
        m_appleAnimation.animation.Play(aniName, -1);
    }
}
