/*
 * Holds only a prefab reference, and the component also runs in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PrefabInstance : MonoBehaviour 
{
    public GameObject prefab;
}
