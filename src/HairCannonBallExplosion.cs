/*
 * Damages every other cat within radius on the Character layer once, shakes the camera, and
 * destroys itself a second later.
 */
using UnityEngine;

public class HairCannonBallExplosion : MonoBehaviour {

    public float radius = 4;
    public float damage = 1;

    public void BOOM(CatController owner) {
        // The destroy call is delayed by one second, while damage and shake happen at once.
        Invoke("MOSTRO", 1);
        foreach(Collider c in Physics.OverlapSphere(transform.position, radius, LayerMask.GetMask("Character"))) {
            CatController cat = c.GetComponent<CatController>();
            if(cat != null) {
                if(cat != owner) {
                    cat.OnHitSuffered(damage);
                }
            }
        }
        CameraManager.instance.Shake();
    }

    public void MOSTRO() {
        Destroy(gameObject);
    }

    void Update()
    {
        
    }
}
