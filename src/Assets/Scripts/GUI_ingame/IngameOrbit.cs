/*
 * Turns horizontal drags over the UI into yaw for the target camera, kept within 0 to 360. When a
 * drag ends, it waits timeTillReset seconds and then eases yaw back to zero. The dragging flag is
 * shared with the coroutine and stops that return when a new drag begins.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;

//handles camera rotation over UI
public class IngameOrbit : MonoBehaviour, IDragHandler, IEndDragHandler
{
    public TruckControls.CarCameras target; //which camera to handle
    public float power; //drag power
    public float timeTillReset; //delay before the camera turns back to zero

    bool dragging;

    public void OnDrag(PointerEventData data)
    {
        dragging = true;
        if (target.MayOrbit)
        {
            // For example, a delta.x of 10 with a power of 0.5 adds 5 degrees.
            target.yawAngle = target.yawAngle + data.delta.x * power;
            if (target.yawAngle >= 360)
            {
                target.yawAngle -= 360;
            }
            if (target.yawAngle <= 0)
            {
                target.yawAngle += 360;
            }
        }
    }

    public void OnEndDrag(PointerEventData data)
    {
        if (!target.MayOrbit)
        {
            return;
        }
        Debug.Log("END DRAG WAS CALLED");
        dragging = false;
        StartCoroutine("toZero");
    }

    IEnumerator toZero()
    {
        yield return new WaitForSeconds(timeTillReset);
        while (target.yawAngle != 0 && !dragging && target.MayOrbit)
        {
            Debug.Log("turning to zero");
            // Lerp clamps its third argument to 1, so once play has run past one second, yaw snaps
            // straight to zero.
            target.yawAngle = Mathf.Lerp(target.yawAngle, 0, Time.time);
            yield return 0;
        }
        yield return null;
    }
}
