/*
 * Base for parts a cat can carry: Attach records the owning cat, and Detach is an empty hook for
 * subclasses.
 */
using UnityEngine;

public class CatComponent : MonoBehaviour
{

    public CatComponentType catComponentType;

    public CatController myCat;

    public virtual void Attach(CatController _cat)
    {
        myCat = _cat;
    }

    public virtual void Detach(Vector3 impulse)
    {

    }
}
