/*
 * Base weapon a cat holds, with stats and three fire-button hooks that subclasses override;
 * enabling or disabling the weapon shows or hides its linked sprite.
 */
using UnityEngine;

public class CatComponent_Weapon : CatComponent
{
    public CatBullet catBullet;

    public TYPE type;
    public SpriteRenderer linkedSprite;

    public float ratio = 2f;

    public float damage = 2f;

    public float ammo = 2f;

    public float rechargeTime = 2f;

    public float range = 2f;

    public enum TYPE
    {
        BURST,
        CHARGE,
        CONTINUOUS
    }
    public virtual void OnFireButtonDown()
    {

    }
    public virtual void OnFireButton()
    {

    }
    public virtual void OnFireButtonUp()
    {

    }

    private void OnEnable()
    {
        linkedSprite.enabled = true;
    }

    /// <summary>
    /// Protected and virtual so subclasses can add their own cleanup and still hide the sprite
    /// through base.OnDisable.
    /// </summary>
    protected virtual void OnDisable()
    {
        linkedSprite.enabled = false;
    }


}
