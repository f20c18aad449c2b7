using UnityEngine;

public class GameObjectIsVisible2 : MonoBehaviour
{
    public bool isRendering;
    public float lastTime;
    public float curTime;

    void Update()
    {
        // curTime changes only if OnWillRenderObject ran since the last Update. Equal times mean
        // the object was not rendered, and messages fire only on a state change.
        if (lastTime != curTime)
        {
            if (!isRendering)
            {
                Messenger<bool>.Broadcast("IsVisible2", true);
            }
            isRendering = true;
        }
        else
        {
            if (isRendering)
            {
                Messenger<bool>.Broadcast("IsVisible2", false);
            }
            isRendering = false;
        }
        lastTime = curTime;
    }
    void OnWillRenderObject()
    {
        curTime = Time.time;
    }
}
