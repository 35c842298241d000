/*
 * Cannonball pushed along the fire direction; after duration seconds it loses its physics, shakes
 * for one second, then spawns an explosion credited to the firing cat and removes itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class CatBullet_HairCannonBall : CatBullet
{
    public float duration = 2f;

    private Vector3 fireDirection;

    public float speed;

    public Rigidbody catRigidbody;

    public GameObject boom;


    public override void OnFireStart(Vector3 _fireDirection)
    {
        fireDirection = _fireDirection;
        catRigidbody.AddForce(_fireDirection.normalized * speed, ForceMode.Impulse);
        StartCoroutine(MOSTRO());
    }
    public IEnumerator MOSTRO()
    {
        yield return new WaitForSeconds(duration);
        // Removing the Rigidbody stops the ball where it is, so the shake and the explosion happen
        // in place.
        Destroy(GetComponent<Rigidbody>());
        transform.DOShakeScale(1f, 1f, 10, 90f, true);
        yield return new WaitForSeconds(1f);

        // With the default duration of 2, the explosion appears 3 seconds after firing.
        GameObject instantiatedBoom = Instantiate(boom);
        instantiatedBoom.transform.position = this.transform.position;
        // Passes the firing cat to the explosion, so weapon must be set and boom must carry a
        // HairCannonBallExplosion.
        instantiatedBoom.GetComponent<HairCannonBallExplosion>().BOOM(weapon.myCat);
        Destroy(gameObject);

    }

    public override void OnFireStop()
    {

    }
}
