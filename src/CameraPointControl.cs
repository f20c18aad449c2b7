using UnityEngine;

/// <summary>
/// Each physics step, moves the main camera toward the zone containing the target. If no zone
/// contains it, the camera moves toward the target plus DeltaPositon.
/// </summary>
public class CameraPointControl : MonoBehaviour {
    public GameObject Target;
    public float FollowSpeed = 1;
    public Vector2 DeltaPositon = Vector2.up * .5f;
    /// <summary>
    /// Static, so one StopFllowCamera message pauses every instance.
    /// </summary>
    private static bool isStopFllow = false;

    private GameObject MainCamera;

    public GameObject EventPoints;

    void StopFllowCamera(bool _value)
    {
        isStopFllow = _value;
    }
    private CameraPoint[] Points;

    private GameObject _bgObject;
	// Use this for initialization
	void Start () {
        Messenger<bool>.AddListener("StopFllowCamera", StopFllowCamera);
        Points = EventPoints.GetComponentsInChildren<CameraPoint>();
        MainCamera = GameObject.FindGameObjectWithTag("MainCamera");
        if (!Target)
        {
            Target = GameObject.FindGameObjectWithTag("Player");
        }
        if(!_bgObject)
        {
            _bgObject = GameObject.Find("GameBg");
        }
	}
    void FixedUpdate()
    {
        if (isStopFllow)
        {
            return;
        }
        // Every matching zone moves the camera in turn, so overlapping zones compound their lerps
        // in child order. The counter only records whether any zone matched.
        int counter = 0;
        foreach (var Point in Points)
        {
            switch (Point.Type)
            {
                case CameraPoint.PointType.Fixed:
                    if (MethodFixed(Point))
                        counter++;

                    break;
                case CameraPoint.PointType.FollowHorizontal:
                    if (MethodHorizontal(Point))
                        counter++;
                    break;
                case CameraPoint.PointType.FollowVertical:
                    if (MethodVertical(Point))
                        counter++;
                    break;
                default:
                    break;
            }
        }
        // Falls back to plain following only when no zone contained the target.
        if (counter < 1)
        {
            MethodFollowDefault();
        }
    }

    private bool MethodVertical(CameraPoint Point)
    {
        // Vertical zones test x only, with strict bounds: a target exactly on an edge is outside.
        if (Target.transform.position.x >
            Point.transform.position.x - Point.FixedSize.x &&
            Target.transform.position.x <
            Point.transform.position.x + Point.FixedSize.x)
        {
            Vector3 offset = new Vector3(Point.transform.position.x,
                              Target.transform.position.y + DeltaPositon.y,
                              MainCamera.transform.position.z);
            // Lerp factor is FollowSpeed × deltaTime. At speed 1 and a 0.02 s fixed step, the
            // camera covers 2% of the remaining distance per step.
            Vector3 pos = Vector3.Lerp(MainCamera.transform.position,
                                      offset, FollowSpeed * Time.deltaTime);

            MainCamera.transform.position = new Vector3(pos.x, pos.y, pos.z);
            return true;
        }
        return false;
    }

    private bool MethodHorizontal(CameraPoint Point)
    {
        if (isStopFllow)
        {
            return false;
        }
        if (Target.transform.position.x >
            Point.transform.position.x - Point.FixedSize.x &&
            Target.transform.position.x <
            Point.transform.position.x + Point.FixedSize.x)
        {
            Vector3 offset = new Vector3(Target.transform.position.x+DeltaPositon.x,
                              Point.transform.position.y, 
                              MainCamera.transform.position.z);
            Vector3 pos = Vector3.Lerp(MainCamera.transform.position, 
                                      offset, FollowSpeed * Time.deltaTime);
            MainCamera.transform.position = new Vector3(pos.x, pos.y, pos.z);
           
            return true;
        }
        return false;
    }

    private bool MethodFixed(CameraPoint Point)
    {
        if (Target.transform.position.x >
            Point.transform.position.x - Point.FixedSize.x &&
            Target.transform.position.x <
            Point.transform.position.x + Point.FixedSize.x)
        {
            // Fixed zones need the target inside both half-extents; size (20,20) at the origin
            // covers a 40×40 box.
            if (Target.transform.position.y >
            Point.transform.position.y - Point.FixedSize.y &&
            Target.transform.position.y <
            Point.transform.position.y + Point.FixedSize.y)
            {
                Vector3 offset = new Vector3(Point.transform.position.x,
                              Point.transform.position.y, 
                              MainCamera.transform.position.z);
                Vector3 pos = Vector3.Lerp(MainCamera.transform.position, 
                                      offset, FollowSpeed * Time.deltaTime);
                MainCamera.transform.position = new Vector3(pos.x, pos.y, pos.z);
                return true;
            }
        }
        return false;
    }

    private void MethodFollowDefault()
    {
        Vector3 offset = new Vector3(Target.transform.position.x+DeltaPositon.x,
                              Target.transform.position.y+ DeltaPositon.y,
                              MainCamera.transform.position.z);

        Vector3 pos = Vector3.Lerp(MainCamera.transform.position, 
                                       offset,FollowSpeed * Time.deltaTime);
        // z stays at the camera's own depth.
        MainCamera.transform.position = new Vector3(pos.x, pos.y, MainCamera.transform.position.z);
    }
}
