/*
 * Orbits the attached transform with a one-finger drag. Horizontal swipes add spin that carries on
 * and fades, vertical swipes tilt the transform directly, and the tilt is held between 20 and 88
 * degrees. Only touches in a band of the screen are read, which leaves the bottom fifth and the
 * top eleventh free.
 */
using UnityEngine;

public class TouchCameraOrbit : MonoBehaviour {
    private float h;
    private float v;
    private float newHorizontal;

    public float horizontalSpeed = 1.0f;
    public float verticalSpeed = 1.0f;
    public int MaxSMoveSpeed    = 4;
    private Vector3 delta       = Vector3.zero;
    private Vector3 lastPos     = Vector3.zero;
    private float lastHorizontal = -1;

    void  OnEnable (){
        
        var defaultWidth = 1200;
        float realWidth = defaultWidth / Screen.width;
        // Clamped to 0.25–1, so the spin added per frame stays within that range whatever the
        // screen width.
        newHorizontal = Mathf.Clamp(horizontalSpeed / realWidth, 0.25f, 1.0f);
    }

    void  Update (){
        var dragAreaMax = Screen.height / 5.0f;

        // Spin momentum: h loses 10% every frame, so the rotation fades out after the swipe stops.
        h *= 0.9f;
        transform.Rotate (0, h, 0, Space.World);

        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            
            // For a Screen.height of 1000, the accepted y range is 200 to 910 (1000 - 1000/11,
            // using integer division).
            if (touch.position.y >= dragAreaMax && touch.position.y <= Screen.height - (Screen.height / 11))
            {
                //Swipe detected.               
                if (touch.phase == TouchPhase.Moved)
                {
                    delta = touch.deltaPosition;

                    // clamp movemengt
                    if (delta.y > MaxSMoveSpeed) {
                        delta.y = MaxSMoveSpeed;
                    }
                    if (delta.y < -MaxSMoveSpeed) {
                        delta.y = -MaxSMoveSpeed;
                    }
                    if (delta.x > MaxSMoveSpeed) {
                        delta.x = MaxSMoveSpeed;
                    }
                    if (delta.x < -MaxSMoveSpeed) {
                        delta.x = -MaxSMoveSpeed;
                    }

                    // Only the sign of the horizontal delta is used, so spin builds at a steady,
                    // frame-time-scaled rate whatever the swipe speed.
                    h += newHorizontal * (Time.deltaTime * 100f * Mathf.Sign(delta.x));
                    v = verticalSpeed * delta.y;
                    // Tilt is applied directly and has no momentum, unlike the spin.
                    transform.Rotate (-v, 0, 0, Space.Self);
                    lastHorizontal = Mathf.Sign(delta.y);
                }
            }
        }

        if (transform.eulerAngles.x < 20.0f) {
            transform.eulerAngles = new Vector3(20, transform.rotation.eulerAngles.y, 0);
        }
        if (transform.eulerAngles.x > 88) {
            transform.eulerAngles = new Vector3(88, transform.rotation.eulerAngles.y, 0);
        }
    }
}
