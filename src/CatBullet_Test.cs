/*
 * Projectile that takes one impulse of size speed along the fire direction and is destroyed after
 * duration seconds, dealing no damage.
 */
using UnityEngine;

public class CatBullet_Test : CatBullet
{
    private Vector3 fireDirection;

    public float speed;

    public Rigidbody catRigidbody;


    public float duration = 2f;
    public override void OnFireStart(Vector3 _fireDirection)
    {
        fireDirection = _fireDirection;
        catRigidbody.AddForce(_fireDirection.normalized * speed, ForceMode.Impulse);
        // Invoke finds the method by its name, so renaming MOSTRO would end the timed removal.
        Invoke("MOSTRO", duration);
    }
    public void MOSTRO()
    {
        Destroy(gameObject);
    }

    public override void OnFireStop()
    {

    }
}
