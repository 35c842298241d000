/*
 * Keeps the camera rig above the average ground position of all players and shakes the camera on
 * request through DOTween.
 */
using DG.Tweening;
using UnityEngine;

public class CameraManager : MonoBehaviour {
    public static CameraManager instance;

    public void Awake() {
        instance = this;
    }

    public Camera cam;

    public CatController[] players;

    public void Update() {
        // Height is dropped before averaging, so the rig follows the group along X and Z and sits
        // 40 up and 40 back.
        Vector3 targetPosition = Vector3.zero;

        foreach(CatController p in players) {
            targetPosition += p.transform.position;
        }

        targetPosition.y = 0;

        targetPosition /= players.Length;

        transform.position = targetPosition + Vector3.up * 40 + Vector3.back * 40;
    }

    public void Shake(float duration = 0.5f) {
        // Shakes with strength 1, vibrato 10, randomness 90, and fades out.
        cam.transform.DOShakePosition(duration, 1, 10, 90, false, true);
    }

}
