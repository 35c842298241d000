/*
 * Weapon pickup on the ground. Drop shows the model that matches the weapon type, places the
 * pickup and tosses it upward with physics. Update waits until the pickup comes to rest, then
 * makes it a kinematic trigger. Attach destroys the pickup instead of recording the cat.
 */
using UnityEngine;
public class CatComponent_Trigger : CatComponent
{
    public CatComponentState state;

    public bool testDetach = false;

    public Rigidbody catRigidbody;
    public Collider catCollider;

    public SpriteRenderer weaponSpriteRenderer;

    private float fallStartTime;

    public GameObject hairCannon;
    public GameObject superGattigator;
    public GameObject dryFoodzy;

    public void Drop(Vector3 dropPos, CatComponentType _catComponentType)
    {
        catComponentType = _catComponentType;

        // A type with no case here activates no model, but the pickup still drops.
        switch (catComponentType)
        {
            case CatComponentType.HAIR_CANNON:
                hairCannon.SetActive(true);
                break;

            case CatComponentType.SUPER_CATTIGATOR:
                superGattigator.SetActive(true);
                break;
            case CatComponentType.DRY_FOODZY:
                dryFoodzy.SetActive(true);
                break;
        }
        transform.position = dropPos;
        Meow();
    }

    private void Awake()
    {
    }

    public void Meow()
    {
        gameObject.SetActive(true);
        fallStartTime = Time.time;

        // Flipping a negative y keeps the random part pointing upward; after dividing by 3 and
        // adding Vector3.up, the toss has an upward part of at least 1, e.g. rndIn (0.3, -0.6, 0)
        // gives (0.1, 1.2, 0).
        Vector3 rndIn = Random.insideUnitSphere;
        if(rndIn.y < 0)
        {
            rndIn.y *= -1;
        }
        Detach(rndIn / 3 + Vector3.up);
    }

    public override void Attach(CatController _cat)
    {
        Destroy(gameObject);
    }

    public override void Detach(Vector3 impulse)
    {
        // Unparenting lets physics move the pickup freely in world space.
        transform.parent = null;

        catCollider.enabled = true;
        catCollider.isTrigger = false;

        catRigidbody.isKinematic = false;
        catRigidbody.AddForce(impulse, ForceMode.Impulse);
        GetComponent<AudioSource>().Play();

        state = CatComponentState.FALLING;
        weaponSpriteRenderer.enabled = true;

        myCat = null;

    }

    private void Update()
    {
        if (state == CatComponentState.FALLING)
        {
            // The 0.1 second wait keeps a velocity of zero, read right after the toss, from ending
            // the fall at once.
            if (Time.time > fallStartTime + 0.1f)
            {
                // Exact zero is required, so the body must stop fully.
                if (catRigidbody.velocity.magnitude == 0)
                {
                    // As a kinematic trigger it no longer moves or blocks other colliders.
                    state = CatComponentState.TRIGGER;
                    catCollider.isTrigger = true;
                    catRigidbody.isKinematic = true;
                }
            }
        }

    }

    public enum CatComponentState
    {
        ATTACHED,
        FALLING,
        TRIGGER
    }

}
