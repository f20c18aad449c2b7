/*
 * Drives one character on two DragonBones armatures: the character itself and a shell it sits in.
 * setType stores a kind and starts that kind's normal animation. hide and right switch to the
 * kind's wrong or right animation, and isHide reports whether a wrong animation was the last one
 * started. Completion listeners chain the follow-ups: a finished right animation plays its
 * right-hide animation, and a finished right-hide broadcasts "showCircle". On the shell, "3" is
 * followed by "4", and "6" sends the character behind and is followed by "7". setShellNode must be
 * called before setCharaceterNode, and both must be called before any animation call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DragonBones;

public class tortoise_CharacterMode
{
	/// <summary>
	/// DragonBones animation names for the character armature, with one set per kind: normal,
	/// wrong, right, right-hide and right-show. The AU_ constants choose which set is used. These
	/// are mutable statics, so reassigning one changes it for every instance.
	/// </summary>
	public static string ZI_AMATION_NORMAL = "1";
	public static string ZHI_AMATION_NORMAL = "7";
	public static string CHI_AMATION_NORMAL = "13";
	public static string CI_AMATION_NORMAL = "19";
	public static string SHI_AMATION_NORMAL = "25";
	public static string SI_AMATION_NORMAL = "31";
	public static string RI_AMATION_NORMAL = "37";
	public static string ZI_AMATION_RIGHT = "3";
	public static string ZHI_AMATION_RIGHT = "9";
	public static string CHI_AMATION_RIGHT = "15";
	public static string CI_AMATION_RIGHT = "21";
	public static string SHI_AMATION_RIGHT = "27";
	public static string SI_AMATION_RIGHT = "33";
	public static string RI_AMATION_RIGHT = "39";
	public static string ZI_AMATION_RIGHT_HIDE = "5";
	public static string ZHI_AMATION_RIGHT_HIDE = "11";
	public static string CHI_AMATION_RIGHT_HIDE = "17";
	public static string CI_AMATION_RIGHT_HIDE = "23";
	public static string SHI_AMATION_RIGHT_HIDE = "29";
	public static string SI_AMATION_RIGHT_HIDE = "35";
	public static string RI_AMATION_RIGHT_HIDE = "41";
	public static string ZI_AMATION_RIGHT_SHOW = "6";
	public static string ZHI_AMATION_RIGHT_SHOW = "12";
	public static string CHI_AMATION_RIGHT_SHOW = "18";
	public static string CI_AMATION_RIGHT_SHOW = "24";
	public static string SHI_AMATION_RIGHT_SHOW = "30";
	public static string SI_AMATION_RIGHT_SHOW = "36";
	public static string RI_AMATION_RIGHT_SHOW = "42";
	public static string SI_AMATION_WRONG = "32";
	public static string SHI_AMATION_WRONG = "26";
	public static string CI_AMATION_WRONG = "20";
	public static string CHI_AMATION_WRONG = "14";
	public static string ZI_AMATION_WRONG = "2";
	public static string ZHI_AMATION_WRONG = "8";
	public static string RI_AMATION_WRONG = "38";

	/// <summary>
	/// Only stored and returned through setPos and getPos; nothing else in this class reads it.
	/// </summary>
	public Vector3 _pos;

	/// <summary>
	/// Kept for callers through setUsed and getUsed; the class itself never reads it.
	/// </summary>
	public bool _isUsed;

	private UnityArmatureComponent _node;

	private UnityArmatureComponent _ShellNode;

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
	/// Requires setShellNode to have run first. This method copies the shell's position, and a null
	/// _ShellNode would throw a NullReferenceException.
	/// </summary>
	public void setCharaceterNode (UnityArmatureComponent _value)
	{
		this._node = _value;
		// The character starts behind other renderers at sortingOrder -1 until showCharacterLayer
		// raises it to 1.
		this._node.sortingOrder = -1;
		this._node.transform.position = this._ShellNode.transform.position;
		this._node.AddEventListener (EventObject.COMPLETE, this.CharacterAnimationEventHandler);

	}

	/// <summary>
	/// Runs each time a character animation finishes. The finished name is checked against the sets
	/// of all kinds, not only the current _type. So right() leads to "showCircle" in two steps:
	/// right, then right-hide, then the broadcast.
	/// </summary>
	void CharacterAnimationEventHandler (string type, EventObject eventObject)
	{
		switch (type)
		{
		case EventObject.COMPLETE:

			if (eventObject.animationState.name == ZI_AMATION_RIGHT) {
				// In DragonBones, a play count of -1 uses the count stored in the animation data.
				this._node.animation.Play (ZI_AMATION_RIGHT_HIDE, -1);
			} else if (eventObject.animationState.name == ZI_AMATION_RIGHT_HIDE) {
				Messenger.Broadcast ("showCircle");
			} else if (eventObject.animationState.name == ZI_AMATION_RIGHT_SHOW) {
			}
			else if (eventObject.animationState.name == ZHI_AMATION_RIGHT) {
				this._node.animation.Play (ZHI_AMATION_RIGHT_HIDE, -1);
			} else if (eventObject.animationState.name == ZHI_AMATION_RIGHT_HIDE) {
				Messenger.Broadcast ("showCircle");
			} else if (eventObject.animationState.name == ZHI_AMATION_RIGHT_SHOW) {
			}
			else if (eventObject.animationState.name == SI_AMATION_RIGHT) {
				this._node.animation.Play (SI_AMATION_RIGHT_HIDE, -1);
			} else if (eventObject.animationState.name == SI_AMATION_RIGHT_HIDE) {
				Messenger.Broadcast ("showCircle");
			} else if (eventObject.animationState.name == SI_AMATION_RIGHT_SHOW) {
			}
			else if (eventObject.animationState.name == SHI_AMATION_RIGHT) {
				this._node.animation.Play (SHI_AMATION_RIGHT_HIDE, -1);
			} else if (eventObject.animationState.name == SHI_AMATION_RIGHT_HIDE) {
				Messenger.Broadcast ("showCircle");
			} else if (eventObject.animationState.name == SHI_AMATION_RIGHT_SHOW) {
			}
			else if (eventObject.animationState.name == CI_AMATION_RIGHT) {
				this._node.animation.Play (CI_AMATION_RIGHT_HIDE, -1);
			} else if (eventObject.animationState.name == CI_AMATION_RIGHT_HIDE) {
				Messenger.Broadcast ("showCircle");
			} else if (eventObject.animationState.name == CI_AMATION_RIGHT_SHOW) {
			}
			else if (eventObject.animationState.name == CHI_AMATION_RIGHT) {
				this._node.animation.Play (CHI_AMATION_RIGHT_HIDE, -1);
			} else if (eventObject.animationState.name == CHI_AMATION_RIGHT_HIDE) {
				Messenger.Broadcast ("showCircle");
			} else if (eventObject.animationState.name == CHI_AMATION_RIGHT_SHOW) {
			}
			else if (eventObject.animationState.name == RI_AMATION_RIGHT) {
				this._node.animation.Play (RI_AMATION_RIGHT_HIDE, -1);
			} else if (eventObject.animationState.name == RI_AMATION_RIGHT_HIDE) {
				Messenger.Broadcast ("showCircle");
			} else if (eventObject.animationState.name == RI_AMATION_RIGHT_SHOW) {
			}
			
			break;
		}
	}

	public UnityArmatureComponent getCharaceterNode ()
	{
		return this._node;
	}

	public void setShellNode (UnityArmatureComponent _value)
	{
		this._ShellNode = _value;
		// Registers the shell's completion handler, which drives the open and close sequences
		// below.
		this._ShellNode.AddEventListener (EventObject.COMPLETE, this.ShellAnimationEventHandler);

	}

	public UnityArmatureComponent getShellNode ()
	{
		return this._ShellNode;
	}

	public void showCharacterLayer ()
	{
		this._node.sortingOrder = 1;
	}

	public void hideCharacterLayer ()
	{
		this._node.sortingOrder = -1;
	}

	/// <summary>
	/// Stores the kind, then starts its normal animation; _node is used directly, so
	/// setCharaceterNode must already have run. Example: setType(AU_ZI) plays "1", and
	/// setType(AU_RI) plays "37".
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
	/// Plays the current kind's wrong animation, which isHide then detects.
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
	/// Returns true only when the last animation started on the character is the wrong animation of
	/// any kind. Example: after hide() with AU_SHI the last name is "26", so it returns true; after
	/// right() the last name is "27", so it returns false.
	/// </summary>
	public bool isHide ()
	{

		if (this._node.animation.lastAnimationName == SHI_AMATION_WRONG || this._node.animation.lastAnimationName == SI_AMATION_WRONG || this._node.animation.lastAnimationName == ZI_AMATION_WRONG || this._node.animation.lastAnimationName == ZHI_AMATION_WRONG || this._node.animation.lastAnimationName == CI_AMATION_WRONG || this._node.animation.lastAnimationName == CHI_AMATION_WRONG || this._node.animation.lastAnimationName == RI_AMATION_WRONG) {
			return true;
		} else {
			return false;
		}

	}

	public void right (Vector3 _pos)
	{
		// Stores the given position, then plays the current kind's right animation, which starts
		// the right, right-hide, showCircle chain in CharacterAnimationEventHandler.
		this._showPos = _pos;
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

	public void shellOpen ()
	{
		// Starts shell animation "3"; when it finishes, ShellAnimationEventHandler plays "4".
		this._ShellNode.animation.Play ("3", -1);
	}

	public void shellClose ()
	{
		// Starts shell animation "6"; when it finishes, the character drops back to sortingOrder
		// -1 and the shell plays "7".
		this._ShellNode.animation.Play ("6", -1);
	}

	public void hideShell ()
	{
		this._ShellNode.animation.Play ("5", -1);
		// The character's GameObject is deactivated at once, without waiting for shell animation
		// "5" to finish.
		this._node.gameObject.SetActive (false);

	}

	IEnumerator hideCharacters ()
	{
		yield return new WaitForSeconds (.5f);
		this._node.sortingOrder = -1;
	}

	void ShellAnimationEventHandler (string type, EventObject eventObject)
	{
		switch (type)
		{
		case EventObject.COMPLETE:

			// Only shell animations "3" and "6" have follow-ups; any other finished shell
			// animation is ignored.
			if (eventObject.animationState.name == "3") {
				this._ShellNode.animation.Play ("4", -1);
			} else if (eventObject.animationState.name == "6") {
				this._node.sortingOrder = -1;
				this._ShellNode.animation.Play ("7", -1);
			}

			break;
		}
	}

	public int getType ()
	{
		return this._type;
	}
	
}
