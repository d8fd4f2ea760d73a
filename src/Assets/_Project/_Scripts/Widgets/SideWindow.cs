/*
 * Slides a panel sideways between min and max anchored x positions, either following a drag or
 * animating by coroutine. The drag events call startDrag, Dragging and endDrag in that order, and
 * endDrag snaps the panel fully open or fully shut according to the drag direction. isOpened
 * records the state and decides which way WindowClick moves the panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SideWindow : MonoBehaviour {

    public float min;
    public float max;
    public float current;
    public RectTransform myParent;
    public RectTransform hint;
    private Touch myTouch;
    public bool isOpened = false;
    public float moveSpeed;
    private float start;
    private float end;

    public void Dragging() {
        if(Input.touchCount == 1) {
            myTouch = Input.GetTouch(0);
            // Adding back the previous touch position leaves current moved by the touch's
            // horizontal delta, so the panel follows the finger.
            Mathf.Clamp(current = current - ((myTouch.position.x - myTouch.deltaPosition.x) - myTouch.position.x), min, max);
            myParent.anchoredPosition = new Vector2(Mathf.Clamp(current, min, max), 0);
        }
    }

    public void startDrag() {
        current = myParent.anchoredPosition.x;
        start = current;
    }

    public void endDrag() {
        end = current;
        var result = (end - start);
        // Scaling the net drag snaps by direction: a start of 10 and an end of 12 give 199998,
        // which clamps to max, and any leftward drag clamps to min.
        result *= 99999;
        myParent.anchoredPosition = new Vector2(Mathf.Clamp(result, min, max), 0);
        isOpened = myParent.anchoredPosition.x >= max;
    }

    public void AutoOpen() {
        // Coroutines can't start on an inactive object, hence the check.
        if(gameObject.activeInHierarchy) {
            StartCoroutine("doOpen");
        }
    }

    public void AutoClose() {
        if(gameObject.activeInHierarchy) {
            StartCoroutine("doClose");
        }
    }

    public void WindowClick() {
        if(isOpened) {
            if(gameObject.activeInHierarchy) {
                StartCoroutine("doClose");
            }
        } else {
            if(gameObject.activeInHierarchy) {
                StartCoroutine("doOpen");
            }
        }
    }

    IEnumerator doOpen() {
        // Moves moveSpeed units per second. The flag check ends the loop if the window is already
        // marked open.
        while(myParent.anchoredPosition.x < max && !isOpened) {
            float newX = myParent.anchoredPosition.x + moveSpeed * Time.deltaTime;
            myParent.anchoredPosition = new Vector2(Mathf.Clamp(newX, min, max), 0);
            yield return 1;
        }
        hint.eulerAngles = new Vector3(0, 0, 0);
        isOpened = true;
        yield return null;
    }

    IEnumerator doClose() {
        while(myParent.anchoredPosition.x > min && isOpened) {
            float newX = myParent.anchoredPosition.x - moveSpeed * Time.deltaTime;
            myParent.anchoredPosition = new Vector2(Mathf.Clamp(newX, min, max), 0);
            yield return 1;
        }
        // The hint arrow turns 180 degrees while closed and returns to 0 when opened.
        hint.eulerAngles = new Vector3(0, 0, 180);
        isOpened = false;
        yield return null;
    }
}
