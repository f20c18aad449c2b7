/*
 * Drives the DragonBones animations of one character armature and its companion mouse armature,
 * each picked by an integer type. setNode and setMouseNode must run before any other animation
 * call. They store each armature and hook its COMPLETE event: the character handler turns a
 * finished show animation into that type's normal one, and the mouse handler chains "5" to "1" and
 * "2" to "3". setType then chooses which of the eight animation sets show, hide and wrong use.
 * getIsHide and mouseReShow read the mouse armature's last animation name rather than a flag of
 * their own.
 */
using UnityEngine;
using DragonBones;

public class ancientTree_mouseMode
{
    /// <summary>
    /// Only setPos and getPos touch this; nothing in this class uses it to place a node.
    /// </summary>
    public Vector3 _pos;//光的坐标
    /// <summary>
    /// Only changed through setUsed; no animation call here sets or clears it.
    /// </summary>
    public bool _isUsed;
    /// <summary>
    /// Becomes true in wrong and false in characterReShow; hide and setType leave it unchanged.
    /// </summary>
    public bool _isWrong;

    private UnityArmatureComponent _node;//铭文DB节点
    private UnityArmatureComponent _mouseNode;//鼠标动画节点
    /// <summary>
    /// Defaults to 0, which equals JI, so hide, wrong or characterReShow before setType play the JI
    /// animations.
    /// </summary>
    private int _type;

    //0极  1汽  2希  3戈  4库  5克  6湖  7赫
    public const int JI = 0;
    public const int QI = 1;
    public const int XI = 2;
    public const int GE = 3;
    public const int KU = 4;
    public const int KE = 5;
    public const int HU = 6;
    public const int HE = 7;

    /// <summary>
    /// Each type has four animation names (show, normal, hide, wrong) sharing its prefix;
    /// characterAnimationEventHandler depends on every show name pairing with exactly one normal
    /// name.
    /// </summary>
    public static string JI_AMATION_SHOW = "48";
    public static string QI_AMATION_SHOW = "36";
    public static string XI_AMATION_SHOW = "28";
    public static string GE_AMATION_SHOW = "32";
    public static string KU_AMATION_SHOW = "40";
    public static string KE_AMATION_SHOW = "44";
    public static string HU_AMATION_SHOW = "52";
    public static string HE_AMATION_SHOW = "56";

    public static string JI_AMATION_NORMAL = "45";
    public static string QI_AMATION_NORMAL = "33";
    public static string XI_AMATION_NORMAL = "25";
    public static string GE_AMATION_NORMAL = "29";
    public static string KU_AMATION_NORMAL = "37";
    public static string KE_AMATION_NORMAL = "41";
    public static string HU_AMATION_NORMAL = "49";
    public static string HE_AMATION_NORMAL = "53";

    public static string JI_AMATION_HIDE = "46";
    public static string QI_AMATION_HIDE = "34";
    public static string XI_AMATION_HIDE = "26";
    public static string GE_AMATION_HIDE = "30";
    public static string KU_AMATION_HIDE = "38";
    public static string KE_AMATION_HIDE = "42";
    public static string HU_AMATION_HIDE = "50";
    public static string HE_AMATION_HIDE = "54";

    public static string JI_AMATION_WRONG = "47";
    public static string QI_AMATION_WRONG = "35";
    public static string XI_AMATION_WRONG = "27";
    public static string GE_AMATION_WRONG = "31";
    public static string KU_AMATION_WRONG = "39";
    public static string KE_AMATION_WRONG = "43";
    public static string HU_AMATION_WRONG = "51";
    public static string HE_AMATION_WRONG = "55";
    /// <summary>
    /// Sets nothing up; the animation methods use _node and _mouseNode without checks, so setNode
    /// and setMouseNode must be called first.
    /// </summary>
    public ancientTree_mouseMode()
	{

    }

    #region 隐藏变量操作方法
    //坐标
    public void setPos(Vector3 _value)
    {
        _pos = _value;
    }

    public Vector3 getPos()
    {
        return _pos;
    }

    //使用状态	
    public void setUsed(bool _value)
    {
        _isUsed = _value;
    }

    public bool getUsed()
    {
        return _isUsed;
    }
    #endregion

    //设置、获取光
    public void setNode(UnityArmatureComponent _value)
    {
        _node = _value;
        // Without this listener a show animation would finish and never hand over to its normal
        // animation.
        _node.AddEventListener(DragonBones.EventObject.COMPLETE, characterAnimationEventHandler);
    }

    /// <summary>
    /// Chains the mouse armature: "5", started by mouseShow, is followed by "1", and "2", started
    /// by mouseShot, is followed by "3"; any other finished animation is ignored.
    /// </summary>
    private void mouseAnimationEventHandler(string type, EventObject eventObject)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                if ("5" == eventObject.animationState.name)
                {
                    _mouseNode.animation.Play("1", -1);
                }
                else if("2" == eventObject.animationState.name)
                {
                    _mouseNode.animation.Play("3", -1);
                }
                break;
        }
    }

    /// <summary>
    /// Matches on the name of the animation that just finished, not on _type: for example "48"
    /// completing plays "45". Hide, wrong and normal completions fall through all branches, so
    /// nothing follows them.
    /// </summary>
    private void characterAnimationEventHandler(string type, EventObject eventObject)
    {
        switch (type)
        {
            case EventObject.COMPLETE:
                if (JI_AMATION_SHOW == eventObject.animationState.name)
                {
                    // Passing -1 as the play count tells DragonBones to use the count stored with
                    // the animation data; every Play call in this class does the same.
                    _node.animation.Play(JI_AMATION_NORMAL, -1);
                }
                else if (QI_AMATION_SHOW == eventObject.animationState.name)
                {
                    _node.animation.Play(QI_AMATION_NORMAL, -1);
                }
                else if (XI_AMATION_SHOW == eventObject.animationState.name)
                {
                    _node.animation.Play(XI_AMATION_NORMAL, -1);
                }
                else if (GE_AMATION_SHOW == eventObject.animationState.name)
                {
                    _node.animation.Play(GE_AMATION_NORMAL, -1);
                }
                else if (KU_AMATION_SHOW == eventObject.animationState.name)
                {
                    _node.animation.Play(KU_AMATION_NORMAL, -1);
                }
                else if (KE_AMATION_SHOW == eventObject.animationState.name)
                {
                    _node.animation.Play(KE_AMATION_NORMAL, -1);
                }
                else if (HU_AMATION_SHOW == eventObject.animationState.name)
                {
                    _node.animation.Play(HU_AMATION_NORMAL, -1);
                }
                else if (HE_AMATION_SHOW == eventObject.animationState.name)
                {
                    _node.animation.Play(HE_AMATION_NORMAL, -1);
                }
                break;
        }
    }

    //设置、获取光
    public UnityArmatureComponent getNode()
    {
        return _node;
    }

    //设置、获取光
    public void setMouseNode(UnityArmatureComponent _value)
    {
        _mouseNode = _value;
        _mouseNode.AddEventListener(DragonBones.EventObject.COMPLETE, mouseAnimationEventHandler);
    }

    //设置、获取光
    public UnityArmatureComponent getMouseNode()
    {
        return _mouseNode;
    }

    //设置光的类型
    public void setType(int _value)
    {
        // Stores the type, then starts its show animation, which the COMPLETE handler later swaps
        // for the normal one. A value outside 0 to 7 is still stored but matches no case, so this
        // call plays nothing and neither do hide, wrong or characterReShow later.
        _type = _value;
        switch (_type)
        {
            case JI:
                _node.animation.Play(JI_AMATION_SHOW, -1);
                break;
            case QI:
                _node.animation.Play(QI_AMATION_SHOW, -1);
                break;
            case XI:
                _node.animation.Play(XI_AMATION_SHOW, -1);
                break;
            case GE:
                _node.animation.Play(GE_AMATION_SHOW, -1);
                break;
            case KU:
                _node.animation.Play(KU_AMATION_SHOW, -1);
                break;
            case KE:
                _node.animation.Play(KE_AMATION_SHOW, -1);
                break;
            case HU:
                _node.animation.Play(HU_AMATION_SHOW, -1);
                break;
            case HE:
                _node.animation.Play(HE_AMATION_SHOW, -1);
                break;
        }
    }

    //光出现
    public void characterReShow()
    {
        // Clears the flag before replaying the show animation, so after a wrong the character goes
        // back through show into normal, just as after setType.
        _isWrong = false;
        switch (_type)
        {
            case JI:
                _node.animation.Play(JI_AMATION_SHOW, -1);
                break;
            case QI:
                _node.animation.Play(QI_AMATION_SHOW, -1);
                break;
            case XI:
                _node.animation.Play(XI_AMATION_SHOW, -1);
                break;
            case GE:
                _node.animation.Play(GE_AMATION_SHOW, -1);
                break;
            case KU:
                _node.animation.Play(KU_AMATION_SHOW, -1);
                break;
            case KE:
                _node.animation.Play(KE_AMATION_SHOW, -1);
                break;
            case HU:
                _node.animation.Play(HU_AMATION_SHOW, -1);
                break;
            case HE:
                _node.animation.Play(HE_AMATION_SHOW, -1);
                break;
        }
    }

    //隐藏
    public void hide()
    {
        // Only starts the hide animation: its completion is not chained, and _isWrong keeps its
        // value.
        switch (_type)
        {
            case JI:
                _node.animation.Play(JI_AMATION_HIDE, -1);
                break;
            case QI:
                _node.animation.Play(QI_AMATION_HIDE, -1);
                break;
            case XI:
                _node.animation.Play(XI_AMATION_HIDE, -1);
                break;
            case GE:
                _node.animation.Play(GE_AMATION_HIDE, -1);
                break;
            case KU:
                _node.animation.Play(KU_AMATION_HIDE, -1);
                break;
            case KE:
                _node.animation.Play(KE_AMATION_HIDE, -1);
                break;
            case HU:
                _node.animation.Play(HU_AMATION_HIDE, -1);
                break;
            case HE:
                _node.animation.Play(HE_AMATION_HIDE, -1);
                break;
        }
    }

    //错误
    public void wrong()
    {
        // Set before the animation starts, so isWrong is true at once; the wrong animation has no
        // follow-up in the COMPLETE handler.
        _isWrong = true;
        switch (_type)
        {
            case JI:
                _node.animation.Play(JI_AMATION_WRONG, -1);
                break;
            case QI:
                _node.animation.Play(QI_AMATION_WRONG, -1);
                break;
            case XI:
                _node.animation.Play(XI_AMATION_WRONG, -1);
                break;
            case GE:
                _node.animation.Play(GE_AMATION_WRONG, -1);
                break;
            case KU:
                _node.animation.Play(KU_AMATION_WRONG, -1);
                break;
            case KE:
                _node.animation.Play(KE_AMATION_WRONG, -1);
                break;
            case HU:
                _node.animation.Play(HU_AMATION_WRONG, -1);
                break;
            case HE:
                _node.animation.Play(HE_AMATION_WRONG, -1);
                break;
        }
    }

    //获取类型
    public int getType()
    {
        return _type;
    }

    //鼠标出现
    public void mouseReShow()
    {
        // Acts only while "7", which mouseHide plays, is the mouse armature's last animation. It
        // then plays "1" and reshows the character, clearing _isWrong; in any other state the call
        // does nothing.
        if ("7" == _mouseNode.animation.lastAnimationName)
        {
            _mouseNode.animation.Play("1", -1);
            characterReShow();
        }
    }

    //鼠标是否隐藏
    public bool getIsHide()
    {
        // True only while "7" is the last animation played on the mouse armature, including plays
        // made through the node returned by getMouseNode.
        if ("7" == _mouseNode.animation.lastAnimationName)
        {
            return true;
        }
        return false;
    }

    //鼠标隐藏
    public void mouseHide()
    {
        _mouseNode.animation.Play("7", -1);
    }
    //鼠标大笑
    public void mouseLaugh()
    {
        _mouseNode.animation.Play("6", -1);
    }

    //无红色小鼠标隐藏
    public void mouseRightHide()
    {
        // Plays "4", not "7", so afterwards getIsHide returns false and mouseReShow does nothing.
        _mouseNode.animation.Play("4", -1);

    }

    //有红色小鼠标出现
    public void mouseShow()
    {
        // When "5" completes, mouseAnimationEventHandler follows it with "1".
        _mouseNode.animation.Play("5", -1);
    }

    //红色鼠标放箭
    public void mouseShot()
    {
        // When "2" completes, mouseAnimationEventHandler follows it with "3".
        _mouseNode.animation.Play("2", -1);
    }

    public bool isWrong()
    {
        return _isWrong;
    }
    //end
}
