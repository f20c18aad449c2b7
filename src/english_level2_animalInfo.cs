using UnityEngine;

/// <summary>
/// Holds an animal's caught flag and facing flag for other scripts.
/// </summary>
public class english_level2_animalInfo : MonoBehaviour {

	public bool isCatch;
	public bool direction;
	// Use this for initialization
	void Start () {
		// Start resets both flags, overwriting any value set before the first frame.
		isCatch = false;
		direction = false;
	}

	public void setCatch(bool _val)
	{
		isCatch = _val;
	}

	public bool getCatch()
	{
		return isCatch;
	}

	public void setDirection(bool _val)
	{
		direction = _val;
	}

	public bool getDirection()
	{
		return direction;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
