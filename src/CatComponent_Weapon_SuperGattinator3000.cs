/*
 * Beam weapon: the fire hooks switch a firing flag and the beam visuals on and off. While firing,
 * Update casts a ray along the aim every frame, damages any other cat it hits, and moves the line
 * ends and end particles to the hit point or to the range limit. Attach tints the beam and
 * particles in the cat's colour.
 */
using UnityEngine;

public class CatComponent_Weapon_SuperGattinator3000 : CatComponent_Weapon
{
    public AudioSource audioSource;

    public LineRenderer lineRenderer;

    public ParticleSystem endParticles;

    private RaycastHit _hitInfo;

    private bool _firing;
    public override void Attach(CatController _cat)
    {
        base.Attach(_cat);
        // Multiplying by 2 brightens the player colour, e.g. (0.4, 0.2, 0.1, 1) becomes (0.8, 0.4,
        // 0.2, 2); Color allows parts above 1.
        lineRenderer.startColor = lineRenderer.endColor = _cat.catPlayerColor * 2f;
        // MainModule is a struct, but setting its properties still changes the particle system, so
        // the copy works.
        ParticleSystem.MainModule main = endParticles.main;
        main.startColor = _cat.catPlayerColor * 2f;
    }

    public void Update()
    {
        if(_firing == false)
        {
            return;
        }
        Vector3 origin = transform.position;
        Vector3 destination = origin + myCat.lerpedAimVector.normalized * range;

        // The ray reaches no further than range, as the beam drawn when nothing is hit.
        if (Physics.Raycast(origin, myCat.lerpedAimVector.normalized, out _hitInfo, range))
        {
            destination = _hitInfo.point;

            CatController catController = _hitInfo.collider.gameObject.GetComponent<CatController>();

            // Damage is applied in each frame the beam touches a cat, so it adds up for as long as
            // the beam stays on.
            if (catController != null && catController != myCat)
            {
                catController.OnHitSuffered(damage); 
            }
        }

        Debug.DrawLine(transform.position, destination);

        lineRenderer.SetPosition(0, origin);
        lineRenderer.SetPosition(1, destination);

        endParticles.transform.position = destination;

        // Starts the sound only when it has stopped, so it is not restarted every frame.
        if(audioSource.isPlaying == false)
        {
            audioSource.Play();
        }
    }

    public override void OnFireButtonDown()
    {
        _firing = true;
        lineRenderer.enabled = true;
        endParticles.gameObject.SetActive(true);
    }

    public override void OnFireButtonUp()
    {
        base.OnFireButtonUp();

        _firing = false;
        lineRenderer.enabled = false;
        endParticles.gameObject.SetActive(false);
    }

    // A weapon dropped while firing misses the fire-up hook, so it stops firing here.
    protected override void OnDisable()
    {
        base.OnDisable();
        OnFireButtonUp();
    }
}
