/*
 * Exposes one static, writable ad id string that the tests read and change.
 */
using UnityEngine;

public class vg_interstitial : MonoBehaviour {
    public static string unityAdsid = "0000000";
}
