/*
 * Lazily creates and returns one shared BundleManager instance; the class has no other members.
 */
using UnityEngine;

public class BundleManager
{
    public static BundleManager mInstance = null;

    public static BundleManager GetInstance()
    {
        if (mInstance == null)
        {
            mInstance = new BundleManager();
        }

        return mInstance;
    }
}
