/*
 * Burst weapon: one press starts a coroutine that fires ten pellets, each aimed along the cat's
 * current aim and heard as a one-shot sound at the weapon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class CatComponent_Weapon_DryFoodzi : CatComponent_Weapon
{
    public AudioSource audioSource;


	public override void Attach(CatController _cat)
    {
        base.Attach(_cat);
    }

    public override void OnFireButtonDown()
    {
        StartCoroutine(PEWPEWPEW());
    }
    private IEnumerator PEWPEWPEW() 
    {
        // At 0.04 seconds apart, the ten shots span about 0.36 seconds, and the aim is read again
        // for each shot.
        for (int i = 0; i < 10; i++)
        {
            CatBullet bullet = Instantiate(catBullet, transform.position, Quaternion.identity);
            bullet.weapon = this;
            bullet.OnFireStart(myCat.lerpedAimVector);
            // PlayClipAtPoint makes a separate audio object for each shot, so overlapping shots
            // don't cut each other off.
            AudioSource.PlayClipAtPoint(audioSource.clip, transform.position);
            yield return new WaitForSeconds(0.04f);
        }

        yield return new WaitForSeconds(0.5f);
    }
}
