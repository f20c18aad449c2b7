using UnityEngine;
using System;

/// <summary>
/// Camera zone marker. FixedSize holds half-extents, so the default 20 covers x from position−20 to
/// position+20.
/// </summary>
public class CameraPoint : MonoBehaviour
{
    /// <summary>
    /// Fixed locks both axes to the point, FollowHorizontal keeps the point's y, and FollowVertical
    /// keeps the point's x.
    /// </summary>
    public enum PointType
    {
        Fixed,
        FollowHorizontal,
        FollowVertical
    }

    [SerializeField]
    private PointType type = PointType.FollowHorizontal;
    [SerializeField]
    private Vector2 fixedSize = Vector2.one * 20;
    [SerializeField]
    private float horizontalSpeed = 1;
    [SerializeField]
    private float verticalSpeed = 1;

    public PointType Type
    {
        get
        {
            return type;
        }

        set
        {
            type = value;
        }
    }

    public Vector2 FixedSize
    {
        get
        {
            return fixedSize;
        }

        set
        {
            fixedSize = value;
        }
    }

    public float HorizontalSpeed
    {
        get
        {
            return horizontalSpeed;
        }

        set
        {
            horizontalSpeed = value;
        }
    }

    public float VerticalSpeed
    {
        get
        {
            return verticalSpeed;
        }

        set
        {
            verticalSpeed = value;
        }
    }
}
