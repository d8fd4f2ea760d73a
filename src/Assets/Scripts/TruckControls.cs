/*
 * Each LateUpdate, after Update has run, turns the object to yawAngle while keeping its pitch and
 * zeroing its roll.
 */
using UnityEngine;

public class TruckControls : MonoBehaviour {
    public class CarCameras : MonoBehaviour {
        public bool MayOrbit = true;
        public float yawAngle;

        void LateUpdate() {
            transform.eulerAngles = new Vector3(transform.eulerAngles.x, yawAngle, 0);
        }
    }
}
