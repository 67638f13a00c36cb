/*
 * When isAuto is set, destroys the object lifeTime seconds after Start.
 */
using UnityEngine;

public class UIAutoDestroy : MonoBehaviour 
{
    public float lifeTime = 2f;
    public bool isAuto = true;

    protected virtual void Start()
    {
        if (isAuto)
        {
            Destroy(gameObject, lifeTime);
        }
    }
}
