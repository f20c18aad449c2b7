/*
 * Drives one character on a single DragonBones armature. setType stores a kind and starts its
 * normal animation. hide and right switch to that kind's wrong or right animation. isHide reports
 * whether the last animation started was a wrong one. Unlike the shell-based variant, it has no
 * shell, no layer control and no animation chaining, and right takes no position.
 */
using UnityEngine;
using DragonBones;

public class tortoise_CharacterMode2
{
	/// <summary>
	/// Animation names for this armature, one set per kind. The values differ from the shell-based
	/// variant's, so the two sets cannot be swapped. These are mutable statics shared by every
	/// instance.
	/// </summary>
	public static string ZI_AMATION_NORMAL = "1";
	public static string ZHI_AMATION_NORMAL = "5";
	public static string SI_AMATION_NORMAL = "9";
	public static string SHI_AMATION_NORMAL = "13";
	public static string CI_AMATION_NORMAL = "17";
	public static string CHI_AMATION_NORMAL = "21";
	public static string RI_AMATION_NORMAL = "25";
	public static string ZI_AMATION_RIGHT = "3";
	public static string ZHI_AMATION_RIGHT = "7";
	public static string SI_AMATION_RIGHT = "11";
	public static string SHI_AMATION_RIGHT = "15";
	public static string CI_AMATION_RIGHT = "19";
	public static string CHI_AMATION_RIGHT = "23";
	public static string RI_AMATION_RIGHT = "27";
	public static string ZI_AMATION_RIGHT_SHOW = "4";
	public static string ZHI_AMATION_RIGHT_SHOW = "8";
	public static string SI_AMATION_RIGHT_SHOW = "12";
	public static string SHI_AMATION_RIGHT_SHOW = "16";
	public static string CI_AMATION_RIGHT_SHOW = "20";
	public static string CHI_AMATION_RIGHT_SHOW = "24";
	public static string RI_AMATION_RIGHT_SHOW = "28";
	public static string ZI_AMATION_WRONG = "2";
	public static string ZHI_AMATION_WRONG = "6";
	public static string SI_AMATION_WRONG = "10";
	public static string SHI_AMATION_WRONG = "14";
	public static string CI_AMATION_WRONG = "18";
	public static string CHI_AMATION_WRONG = "22";
	public static string RI_AMATION_WRONG = "26";

	/// <summary>
	/// Only stored and returned through setPos and getPos.
	/// </summary>
	public Vector3 _pos;

	/// <summary>
	/// Kept for callers through setUsed and getUsed; the class never reads it.
	/// </summary>
	public bool _isUsed;

	private UnityArmatureComponent _node;

	private int _type;

	/// <summary>
	/// Kind codes for setType. Any other value makes setType, hide and right play nothing.
	/// </summary>
	public const int AU_SHI = 1;
	public const int AU_SI = 2;
	public const int AU_ZI = 3;
	public const int AU_ZHI = 4;
	public const int AU_CI = 5;
	public const int AU_CHI = 6;
	public const int AU_RI = 7;

	private Vector3 _showPos;

	public void setPos (Vector3 _value)
	{
		_pos = _value;
	}

	public Vector3 getPos ()
	{
		return _pos;
	}

	public void setUsed (bool _value)
	{
		_isUsed = _value;
	}

	public bool getUsed ()
	{
		return _isUsed;
	}

	/// <summary>
	/// Must run before setType, hide, isHide or right, which all use _node without a null check.
	/// </summary>
	public void setCharaceterNode (UnityArmatureComponent _value)
	{
		this._node = _value;
		this._node.AddEventListener (EventObject.COMPLETE, this.CharacterAnimationEventHandler);

	}

	void CharacterAnimationEventHandler (string type, EventObject eventObject)
	{
		switch (type) {
		case EventObject.COMPLETE:

			if (eventObject.animationState.name == ZI_AMATION_RIGHT) {
			}
			break;
		}
	}

	public UnityArmatureComponent getCharaceterNode ()
	{
		return this._node;
	}

	/// <summary>
	/// Stores the kind and starts its normal animation. Example: setType(AU_CI) plays "17", and
	/// setType(AU_SHI) plays "13".
	/// </summary>
	public void setType (int _value)
	{
		this._type = _value;

		switch (this._type) {
		case AU_SHI:

			this._node.animation.Play (SHI_AMATION_NORMAL, -1);

			break;
		case AU_SI:

			this._node.animation.Play (SI_AMATION_NORMAL, -1);

			break;
		case AU_ZI:

			this._node.animation.Play (ZI_AMATION_NORMAL, -1);
			break;
		case AU_ZHI:

			this._node.animation.Play (ZHI_AMATION_NORMAL, -1);
			break;
		case AU_CI:

			this._node.animation.Play (CI_AMATION_NORMAL, -1);

			break;
		case AU_CHI:

			this._node.animation.Play (CHI_AMATION_NORMAL, -1);
			break;
		case AU_RI:

			this._node.animation.Play (RI_AMATION_NORMAL, -1);
			break;
		}
	}

	/// <summary>
	/// Plays the current kind's wrong animation; isHide reports true until another animation is
	/// started.
	/// </summary>
	public void hide ()
	{
		switch (this._type) {
		case AU_SHI:
			
			this._node.animation.Play (SHI_AMATION_WRONG, -1);
			break;
		case AU_SI:
			
			this._node.animation.Play (SI_AMATION_WRONG, -1);
			break;
		case AU_ZI:
			
			this._node.animation.Play (ZI_AMATION_WRONG, -1);
			break;
		case AU_ZHI:
			
			this._node.animation.Play (ZHI_AMATION_WRONG, -1);
			break;
		case AU_CI:
			
			this._node.animation.Play (CI_AMATION_WRONG, -1);
			break;
		case AU_CHI:
			
			this._node.animation.Play (CHI_AMATION_WRONG, -1);
			break;
		case AU_RI:
			
			this._node.animation.Play (RI_AMATION_WRONG, -1);
			break;
		}
	}

	/// <summary>
	/// Returns true only if the last animation started is a wrong animation of any kind. Example:
	/// after hide() with AU_SI the last name is "10", so it returns true.
	/// </summary>
	public bool isHide ()
	{
		
		if (this._node.animation.lastAnimationName == SHI_AMATION_WRONG || this._node.animation.lastAnimationName == SI_AMATION_WRONG || this._node.animation.lastAnimationName == ZI_AMATION_WRONG || this._node.animation.lastAnimationName == ZHI_AMATION_WRONG || this._node.animation.lastAnimationName == CI_AMATION_WRONG || this._node.animation.lastAnimationName == CHI_AMATION_WRONG || this._node.animation.lastAnimationName == RI_AMATION_WRONG) {
			return true;
		} else {
			return false;
		}
		
	}

	/// <summary>
	/// Plays the current kind's right animation. The completion handler adds no follow-up animation
	/// for it.
	/// </summary>
	public void right ()
	{
		switch (this._type) {
		case AU_SHI:
			
			this._node.animation.Play (SHI_AMATION_RIGHT, -1);
			break;
		case AU_SI:
			
			this._node.animation.Play (SI_AMATION_RIGHT, -1);
			break;
		case AU_ZI:
			
			this._node.animation.Play (ZI_AMATION_RIGHT, -1);
			break;
		case AU_ZHI:
			
			this._node.animation.Play (ZHI_AMATION_RIGHT, -1);
			break;
		case AU_CI:
			
			this._node.animation.Play (CI_AMATION_RIGHT, -1);
			break;
		case AU_CHI:
			
			this._node.animation.Play (CHI_AMATION_RIGHT, -1);
			break;
		case AU_RI:
			
			this._node.animation.Play (RI_AMATION_RIGHT, -1);
			break;
		}
	}

	public int getType ()
	{
		return this._type;
	}
	
}
