using UnityEngine;

/// <summary>
/// What "fish_get" carries: the caught fish, its type and the way it swims.
/// </summary>
public class FishObject {
	private GameObject _fish;
	private int _type;
	private int _direction;

	public void setFish (GameObject fish)
	{
		_fish = fish;
	}

	public void setType (int type)
	{
		_type = type;
	}

	public void setDirection (int direction)
	{
		_direction = direction;
	}
}
