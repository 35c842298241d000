/*
 * Base projectile whose owning weapon is set before OnFireStart; subclasses override the empty
 * hooks and CatUpdate, which runs each frame.
 */
using UnityEngine;

public class CatBullet : MonoBehaviour
{
    public CatComponent_Weapon weapon;
    public virtual void OnFireStart(Vector3 fireDirection)
    {

    }

    public virtual void OnFireStop()
    {

    }

    private void Update()
    {
        CatUpdate();
    }

    public virtual void CatUpdate()
    {

    }
}
