/*
 * Drives one character armature together with a chain armature and two audio clips. setType stores
 * a kind, clears the used and wrong flags, and starts the kind's normal animation. hide plays the
 * kind's wrong animation, plays the second audio clip and starts chain animation "2", which
 * returns to "1" when it finishes. When a right animation finishes, the third clip plays, the
 * chain plays "3" and the character is scaled to zero. When a right-show animation finishes, the
 * wrong flag is cleared and the normal animation restarts. setCharaceterNode and setChainNode must
 * both be called before hide or right.
 */
using UnityEngine;
using DragonBones;

public class tortoise_characterMode3
{
	/// <summary>
	/// Animation names per kind. Here CI and CHI come before SI and SHI, so the values do not line
	/// up with either of the other variants. These are mutable statics shared by every instance.
	/// </summary>
	public static string ZI_AMATION_NORMAL = "1";
	public static string ZHI_AMATION_NORMAL = "5";
	public static string SI_AMATION_NORMAL = "17";
	public static string SHI_AMATION_NORMAL = "21";
	public static string CI_AMATION_NORMAL = "9";
	public static string CHI_AMATION_NORMAL = "13";
	public static string RI_AMATION_NORMAL = "25";
	public static string ZI_AMATION_WRONG = "3";
	public static string ZHI_AMATION_WRONG = "7";
	public static string SI_AMATION_WRONG = "19";
	public static string SHI_AMATION_WRONG = "23";
	public static string CI_AMATION_WRONG = "11";
	public static string CHI_AMATION_WRONG = "15";
	public static string RI_AMATION_WRONG = "27";
	public static string ZI_AMATION_RIGHT_SHOW = "4";
	public static string ZHI_AMATION_RIGHT_SHOW = "8";
	public static string SI_AMATION_RIGHT_SHOW = "20";
	public static string SHI_AMATION_RIGHT_SHOW = "24";
	public static string CI_AMATION_RIGHT_SHOW = "12";
	public static string CHI_AMATION_RIGHT_SHOW = "16";
	public static string RI_AMATION_RIGHT_SHOW = "28";
	public static string ZI_AMATION_RIGHT = "2";
	public static string ZHI_AMATION_RIGHT = "6";
	public static string SI_AMATION_RIGHT = "18";
	public static string SHI_AMATION_RIGHT = "22";
	public static string CI_AMATION_RIGHT = "10";
	public static string CHI_AMATION_RIGHT = "14";
	public static string RI_AMATION_RIGHT = "26";

	public bool _isUsed;

	private UnityArmatureComponent _node;

	/// <summary>
	/// The chain armature; hide and the right-completion handler use it without a null check.
	/// </summary>
	private UnityArmatureComponent _chainNode;

	/// <summary>
	/// Played when a right animation finishes.
	/// </summary>
	private AudioClip _audioChain3;

	/// <summary>
	/// Played by hide.
	/// </summary>
	private AudioClip _audioChain2;

	private int _type;

	public const int AU_SHI = 1;
	public const int AU_SI = 2;
	public const int AU_ZI = 3;
	public const int AU_ZHI = 4;
	public const int AU_CI = 5;
	public const int AU_CHI = 6;
	public const int AU_RI = 7;

	/// <summary>
	/// Only setWrong sets this to true; setType and a finished right-show animation clear it.
	/// </summary>
	private bool isWrong;

	public void setUsed (bool _value)
	{
		_isUsed = _value;
	}

	public bool getUsed ()
	{
		return _isUsed;
	}

	public void setWrong (bool _value)
	{
		isWrong = _value;
	}

	public bool getWrong ()
	{
		return isWrong;
	}

	public void setChainAudio3 (AudioClip _value)
	{
		this._audioChain3 = _value;
	}

	public void setChainAudio2 (AudioClip _value)
	{
		this._audioChain2 = _value;
	}

	/// <summary>
	/// Must run before setType, hide, right or show, which use _node directly.
	/// </summary>
	public void setCharaceterNode (UnityArmatureComponent _value)
	{
		this._node = _value;
		this._node.AddEventListener (EventObject.COMPLETE, this.CharacterAnimationEventHandler);
	}

	/// <summary>
	/// Runs each time a character animation finishes. A finished right animation of any kind plays
	/// the third clip, starts chain "3" and shrinks the character. A finished right-show animation
	/// clears isWrong and restarts the matching normal animation.
	/// </summary>
	void CharacterAnimationEventHandler (string type, EventObject eventObject)
	{
		switch (type) {
		case EventObject.COMPLETE:

			if (eventObject.animationState.name == ZI_AMATION_RIGHT) {
				// PlayClipAtPoint plays the clip through a temporary AudioSource at that world
				// position, at full volume.
				AudioSource.PlayClipAtPoint (this._audioChain3, new Vector3 (0 ,0 , -10), 1);
				this._chainNode.animation.Play ("3",-1);
				// A zero scale hides the character without deactivating it, and nothing in this
				// class sets the scale back.
				this._node.gameObject.transform.localScale = Vector3.zero;
			} else if (eventObject.animationState.name == ZHI_AMATION_RIGHT) {
				AudioSource.PlayClipAtPoint (this._audioChain3, new Vector3 (0 ,0 , -10), 1);
				this._chainNode.animation.Play ("3",-1);
				this._node.gameObject.transform.localScale = Vector3.zero;
			} else if (eventObject.animationState.name == SI_AMATION_RIGHT) {
				AudioSource.PlayClipAtPoint (this._audioChain3, new Vector3 (0 ,0 , -10), 1);
				this._chainNode.animation.Play ("3",-1);
				this._node.gameObject.transform.localScale = Vector3.zero;
			}
			else if (eventObject.animationState.name == SHI_AMATION_RIGHT) {
				AudioSource.PlayClipAtPoint (this._audioChain3, new Vector3 (0 ,0 , -10), 1);
				this._chainNode.animation.Play ("3",-1);
				this._node.gameObject.transform.localScale = Vector3.zero;
			}
			else if (eventObject.animationState.name == CHI_AMATION_RIGHT) {
				AudioSource.PlayClipAtPoint (this._audioChain3, new Vector3 (0 ,0 , -10), 1);
				this._chainNode.animation.Play ("3",-1);
				this._node.gameObject.transform.localScale = Vector3.zero;
			}
			else if (eventObject.animationState.name == CI_AMATION_RIGHT) {
				AudioSource.PlayClipAtPoint (this._audioChain3, new Vector3 (0 ,0 , -10), 1);
				this._chainNode.animation.Play ("3",-1);
				this._node.gameObject.transform.localScale = Vector3.zero;
			}
			else if (eventObject.animationState.name == RI_AMATION_RIGHT) {
				AudioSource.PlayClipAtPoint (this._audioChain3, new Vector3 (0 ,0 , -10), 1);
				this._chainNode.animation.Play ("3",-1);
				this._node.gameObject.transform.localScale = Vector3.zero;
			}
			else if (eventObject.animationState.name == ZI_AMATION_RIGHT_SHOW) {
				this.isWrong = false;
				// The character goes back to its normal animation, which setType would otherwise
				// start.
				this._node.animation.Play (ZI_AMATION_NORMAL, -1);
			}
			else if (eventObject.animationState.name == ZHI_AMATION_RIGHT_SHOW) {
				this.isWrong = false;
				this._node.animation.Play (ZHI_AMATION_NORMAL, -1);
			}
			else if (eventObject.animationState.name == SI_AMATION_RIGHT_SHOW) {
				this.isWrong = false;
				this._node.animation.Play (SI_AMATION_NORMAL, -1);
			}
			else if (eventObject.animationState.name == SHI_AMATION_RIGHT_SHOW) {
				this.isWrong = false;
				this._node.animation.Play (SHI_AMATION_NORMAL, -1);
			}
			else if (eventObject.animationState.name == CHI_AMATION_RIGHT_SHOW) {
				this.isWrong = false;
				this._node.animation.Play (CHI_AMATION_NORMAL, -1);
			}
			else if (eventObject.animationState.name == CI_AMATION_RIGHT_SHOW) {
				this.isWrong = false;
				this._node.animation.Play (CI_AMATION_NORMAL,-1);
			}
			else if (eventObject.animationState.name == RI_AMATION_RIGHT_SHOW) {
				this.isWrong = false;
				this._node.animation.Play (RI_AMATION_NORMAL,-1);
			}

			break;
		}
	}

	public UnityArmatureComponent getCharaceterNode ()
	{
		return this._node;
	}

	/// <summary>
	/// Resets both flags, so one object can be reused for a new kind. Example: setType(AU_CI)
	/// clears _isUsed and isWrong, then plays "9".
	/// </summary>
	public void setType (int _value)
	{
		this._type = _value;
		this._isUsed = false;
		this.isWrong = false;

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
	/// Plays three things at once: the kind's wrong animation, the second clip, and chain animation
	/// "2", which ChainAnimationEventHandler follows with "1". An unknown _type skips all three.
	/// </summary>
	public void hide ()
	{
		switch (this._type) {
		case AU_SHI:
			this._node.animation.Play (SHI_AMATION_WRONG, -1);
			AudioSource.PlayClipAtPoint (this._audioChain2, new Vector3 (0 ,0 , -10), 1);
			this._chainNode.animation.Play ("2",-1);
			break;
		case AU_SI:
			this._node.animation.Play (SI_AMATION_WRONG, -1);
			AudioSource.PlayClipAtPoint (this._audioChain2, new Vector3 (0 ,0 , -10), 1);
			this._chainNode.animation.Play ("2",-1);
			break;
		case AU_ZI:
			this._node.animation.Play (ZI_AMATION_WRONG, -1);
			AudioSource.PlayClipAtPoint (this._audioChain2, new Vector3 (0 ,0 , -10), 1);
			this._chainNode.animation.Play ("2",-1);
			break;
		case AU_ZHI:
			this._node.animation.Play (ZHI_AMATION_WRONG, -1);
			AudioSource.PlayClipAtPoint (this._audioChain2, new Vector3 (0 ,0 , -10), 1);
			this._chainNode.animation.Play ("2",-1);
			break;
		case AU_CI:
			this._node.animation.Play (CI_AMATION_WRONG, -1);
			AudioSource.PlayClipAtPoint (this._audioChain2, new Vector3 (0 ,0 , -10), 1);
			this._chainNode.animation.Play ("2",-1);
			break;
		case AU_CHI:
			this._node.animation.Play (CHI_AMATION_WRONG, -1);
			AudioSource.PlayClipAtPoint (this._audioChain2, new Vector3 (0 ,0 , -10), 1);
			this._chainNode.animation.Play ("2",-1);
			break;
		case AU_RI:
			this._node.animation.Play (RI_AMATION_WRONG, -1);
			AudioSource.PlayClipAtPoint (this._audioChain2, new Vector3 (0 ,0 , -10), 1);
			this._chainNode.animation.Play ("2",-1);
			break;
		}
	}

	/// <summary>
	/// Plays the kind's right animation. The audio, chain and scale effects only happen once it
	/// finishes, in CharacterAnimationEventHandler.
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

	/// <summary>
	/// Plays the kind's right-show animation. When it finishes, CharacterAnimationEventHandler
	/// clears isWrong and restarts the normal animation.
	/// </summary>
	public void show ()
	{
		switch (this._type) {
		case AU_SHI:
			
			this._node.animation.Play (SHI_AMATION_RIGHT_SHOW, -1);
			break;
		case AU_SI:
			
			this._node.animation.Play (SI_AMATION_RIGHT_SHOW, -1);
			break;
		case AU_ZI:
			
			this._node.animation.Play (ZI_AMATION_RIGHT_SHOW, -1);
			break;
		case AU_ZHI:
			
			this._node.animation.Play (ZHI_AMATION_RIGHT_SHOW, -1);
			break;
		case AU_CI:
			
			this._node.animation.Play (CI_AMATION_RIGHT_SHOW, -1);
			break;
		case AU_CHI:
			
			this._node.animation.Play (CHI_AMATION_RIGHT_SHOW, -1);
			break;
		case AU_RI:
			
			this._node.animation.Play (RI_AMATION_RIGHT_SHOW, -1);
			break;
		}
	}

	public int getType ()
	{
		return this._type;
	}

	/// <summary>
	/// The parameter hides the _node field, so inside this method _node is the chain armature and
	/// the character is left untouched.
	/// </summary>
	public void setChainNode (UnityArmatureComponent _node)
	{
		this._chainNode = _node;
		this._chainNode.AddEventListener (EventObject.COMPLETE, this.ChainAnimationEventHandler);
	}

	/// <summary>
	/// Only chain animation "2" has a follow-up, and it goes back to "1". Chain "3", started after
	/// a right animation, has none.
	/// </summary>
	void ChainAnimationEventHandler (string type, EventObject eventObject)
	{
		switch (type) {
		case EventObject.COMPLETE:

			if (eventObject.animationState.name == "2") {
				this._chainNode.animation.Play ("1",-1);
			}
			break;
		}
	
	}

	public UnityArmatureComponent getChainNode ()
	{
		return this._chainNode;
	}
	
}
