/*
 * Test weapon that spawns one bullet per press at its own position and launches it along the
 * owning cat's aim.
 */
using UnityEngine;

public class CatComponent_Weapon_Test : CatComponent_Weapon
{
    public override void Attach(CatController _cat)
    {
        base.Attach(_cat);
    }

    public override void OnFireButtonDown()
    {
        CatBullet bullet = Instantiate(catBullet, transform.position, Quaternion.identity);
        bullet.transform.position = transform.position;
        bullet.OnFireStart(myCat.lerpedAimVector);
    }
}
