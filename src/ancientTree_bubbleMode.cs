/*
 * Holds one bubble entry's state: a position, a DragonBones armature, a type code and a used flag.
 * setType stores the code and plays that code's normal animation. hide and wrong play the hide or
 * wrong animation for the stored code, and isWrong reports whether the armature last played any
 * wrong animation. setNode must be called before setType, hide or wrong, since they use _node.
 */
using UnityEngine;
using DragonBones;

public class ancientTree_bubbleMode {
	/// <summary>
	/// Animation names passed to the armature, in three sets: normal, hide and wrong, one name for
	/// each type code.
	/// </summary>
	public static  string JI_AMATION_NORMAL="45";
	public static  string QI_AMATION_NORMAL="33";
	public static  string XI_AMATION_NORMAL="25";
	public static  string QU_AMATION_NORMAL="9";
	public static  string XU_AMATION_NORMAL="5";
	public static  string JU_AMATION_NORMAL="1";

	public static  string JI_AMATION_HIDE="46";
	public static  string QI_AMATION_HIDE="34";
	public static  string XI_AMATION_HIDE="26";
	public static  string QU_AMATION_HIDE="10";
	public static  string XU_AMATION_HIDE="6";
	public static  string JU_AMATION_HIDE="2";

	public static  string JI_AMATION_WRONG="47";
	public static  string QI_AMATION_WRONG="35";
	public static  string XI_AMATION_WRONG="27";
	public static  string QU_AMATION_WRONG="11";
	public static  string XU_AMATION_WRONG="7";
	public static  string JU_AMATION_WRONG="3";

	/// <summary>
	/// Type codes used by setType, hide and wrong.
	/// </summary>
	public const  int JI=0;
	public const  int QI=1;
	public const  int XI=2;
	public const  int JU=3;
	public const  int QU=4;
	public const  int XU=5;

	/// <summary>
	/// Public, so it can be read or written directly as well as through getPos and setPos.
	/// </summary>
	public Vector3 _pos;
	private UnityArmatureComponent _node;
	private int _type;
	public bool _isUsed;

	public ancientTree_bubbleMode(){
	}

	public void setPos(Vector3 _value){
		_pos = _value;
	}

	public Vector3 getPos(){
		return _pos;
	}


	public void setUsed(bool _value){
		_isUsed = _value;
	}

	public bool getUsed(){
		return _isUsed;
	}

	public void setNode(UnityArmatureComponent _value){
		_node = _value;
	}

	public UnityArmatureComponent getNode(){
		return _node;
	}

	/// <summary>
	/// Codes outside 0 to 5 are stored but play nothing. A playTimes of -1 leaves the play count to
	/// the animation data's default.
	/// </summary>
	public void setType(int _value){
		_type = _value;
		switch (_type) {
		case JI:
			_node.animation.Play(JI_AMATION_NORMAL, -1);	
			break;
		case QI:
			_node.animation.Play(QI_AMATION_NORMAL, -1);	
			break;
		case XI:
			_node.animation.Play(XI_AMATION_NORMAL, -1);	
			break;
		case QU:
			_node.animation.Play(QU_AMATION_NORMAL, -1);	
			break;
		case JU:
			_node.animation.Play(JU_AMATION_NORMAL, -1);	
			break;
		case XU:
			_node.animation.Play(XU_AMATION_NORMAL, -1);	
			break;
		} 
	}

	/// <summary>
	/// Uses the stored _type. Without a prior setType it is still the default 0, so the JI hide
	/// animation plays.
	/// </summary>
	public void hide (){
		
		switch (_type) {
		case JI:
			_node.animation.Play(JI_AMATION_HIDE, -1);	
			break;
		case QI:
			_node.animation.Play(QI_AMATION_HIDE, -1);	
			break;
		case XI:
			_node.animation.Play(XI_AMATION_HIDE, -1);	
			break;
		case QU:
			_node.animation.Play(QU_AMATION_HIDE, -1);	
			break;
		case JU:
			_node.animation.Play(JU_AMATION_HIDE, -1);	
			break;
		case XU:
			_node.animation.Play(XU_AMATION_HIDE, -1);	
			break;
				
		}

	}
		
	public void wrong(){
		switch (_type) {
		case JI:
			_node.animation.Play(JI_AMATION_WRONG, -1);	
			break;
		case QI:
			_node.animation.Play(QI_AMATION_WRONG, -1);	
			break;
		case XI:
			_node.animation.Play(XI_AMATION_WRONG, -1);	
			break;
		case QU:
			_node.animation.Play(QU_AMATION_WRONG, -1);	
			break;
		case JU:
			_node.animation.Play(JU_AMATION_WRONG, -1);	
			break;
		case XU:
			_node.animation.Play(XU_AMATION_WRONG, -1);	
			break;
		}
	}

	//判断怪物发嘲笑
	public bool isWrong(){
		// Checks only the last animation name, so this stays true after wrong for any type until
		// another animation plays, and is false if none of the six names matches.
		if(_node.animation.lastAnimationName ==JI_AMATION_WRONG||_node.animation.lastAnimationName ==QI_AMATION_WRONG||_node.animation.lastAnimationName ==XI_AMATION_WRONG||_node.animation.lastAnimationName ==QU_AMATION_WRONG||_node.animation.lastAnimationName ==JU_AMATION_WRONG||_node.animation.lastAnimationName ==XU_AMATION_WRONG) {
			return true;
		}
		return false;
	}

	public int getType(){
		return _type;
	}
}
