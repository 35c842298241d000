/*
 * Pellet pushed once along the fire direction, destroyed after duration seconds, and damaging any
 * other cat it collides with.
 */
using UnityEngine;

public class CatBullet_DryFoodzi : CatBullet
{
    private Vector3 fireDirection;

    public float speed;

    public Rigidbody catRigidbody;
    
    public float duration = 2f;

    public float damage = 2f;

    public override void OnFireStart(Vector3 _fireDirection)
    {
        fireDirection = _fireDirection;
        // Normalizing makes the impulse size equal to speed, whatever the length of the aim
        // vector.
        catRigidbody.AddForce(_fireDirection.normalized * speed, ForceMode.Impulse);
        Invoke("MOSTRO", duration);
    }
    public void MOSTRO()
    {
        Destroy(gameObject);

    }

    public void OnCollisionEnter(Collision collision)
    {
        CatController catController = collision.gameObject.GetComponent<CatController>();

        // Excluding weapon.myCat keeps the pellet from hurting the cat that fired it, so weapon
        // must be set before any collision.
        if (catController != null && catController != weapon.myCat)
        {
            catController.OnHitSuffered(damage);
        }
    }

    public override void OnFireStop()
    {

    }
}
