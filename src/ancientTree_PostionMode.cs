/*
 * Holds one ancient tree slot's position, in-use flag, DragonBones armature and type code. setType
 * stores a type from 0 to 7 and plays the matching animation name on the armature, so setNode must
 * be called first; other codes are stored without playing anything. The other methods only read
 * and write their fields.
 */
using UnityEngine;
using DragonBones;

public class ancientTree_PostionMode
{
	//	古代樹の位置存储用データﾓﾃﾞﾙ

	public static string GE_AMATION_NORMAL = "29";
	public static string KE_AMATION_NORMAL = "41";
	public static string HE_AMATION_NORMAL = "53";
	public static string GA_AMATION_NORMAL = "17";
	public static string GU_AMATION_NORMAL = "13";
	public static string KU_AMATION_NORMAL = "37";
	public static string HA_AMATION_NORMAL = "21";
	public static string HU_AMATION_NORMAL = "49";

	public Vector3 _pos;
	public bool _isUsed;
	private UnityArmatureComponent _node;
	private int _type;

	/// <summary>
	/// Type codes read by setType; each selects one of the animation names above.
	/// </summary>
	public const int GE = 0;
	public const int KE = 1;
	public const int HE = 2;
	public const int GA = 3;
	public const int GU = 4;
	public const int KU = 5;
	public const int HA = 6;
	public const int HU = 7;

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
	public void setType(int _value){
		_type = _value;

		// Example: setType(KU) stores 5 and plays KU_AMATION_NORMAL; setType(9) stores 9 and calls
		// no Play.
		switch (_type) {
		case GE:
			_node.animation.Play (GE_AMATION_NORMAL);
			break;
		case KE:
			_node.animation.Play (KE_AMATION_NORMAL);	
			break;
		case HE:
			_node.animation.Play (HE_AMATION_NORMAL);	
			break;
		case GA:
			_node.animation.Play (GA_AMATION_NORMAL);	
			break;
		case GU:
			_node.animation.Play (GU_AMATION_NORMAL);	
			break;
		case KU:
			_node.animation.Play (KU_AMATION_NORMAL);	
			break;
		case HA:
			_node.animation.Play (HA_AMATION_NORMAL);	
			break;
		case HU:
			_node.animation.Play (HU_AMATION_NORMAL);	
			break;
		default:
			break;
		}
	}
	public int getType(){
		return _type;
	}
}
