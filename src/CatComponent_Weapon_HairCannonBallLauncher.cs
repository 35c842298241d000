/*
 * Fires one cannonball per button press along the cat's aim vector and plays the launch sound.
 */
using UnityEngine;

public class CatComponent_Weapon_HairCannonBallLauncher : CatComponent_Weapon
{
    public AudioSource audioSource;

	public override void Attach(CatController _cat)
    {
        base.Attach(_cat);
    }

    public override void OnFireButtonDown()
    {
        CatBullet bullet = Instantiate(catBullet, transform.position, Quaternion.identity);

        // Set before OnFireStart, so the bullet can reach weapon.myCat later.
        bullet.weapon = this;
        bullet.OnFireStart(myCat.lerpedAimVector);

        audioSource.Play();
    }
}
