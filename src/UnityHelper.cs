/*
 * Finds a child GameObject by a Transform.Find path and then one component on it. The GameObject
 * overloads hand go.transform to the Component ones, and every typed getter goes through
 * GetObject, so they all share the same null handling.
 */
using UnityEngine;

/// <summary>
/// Child look-ups by path ("a/b/c", Transform.Find); an empty or null path is the object itself.
/// Each gives null when the root, the child or the component is missing.
/// </summary>
public static class UnityHelper
{
    public static GameObject GetObject(this GameObject go, string path)
    {
        // Unity's overloaded != also treats a destroyed GameObject as null, so go.transform is
        // never read on one.
        return go != null ? GetObject(go.transform, path) : null;
    }

    public static GameObject GetObject(this Component c, string path)
    {
        if (c == null)
        {
            return null;
        }
        if (string.IsNullOrEmpty(path))
        {
            return c.gameObject;
        }
        // Find walks "a/b/c" one level at a time, so a path without '/' only matches a direct
        // child of c.
        Transform t = c.transform.Find(path);
        return t != null ? t.gameObject : null;
    }

    public static T Get<T>(this GameObject go, string path) where T : Component
    {
        GameObject child = GetObject(go, path);
        // GetComponent looks only on the found child itself, not on its descendants.
        return child != null ? child.GetComponent<T>() : null;
    }

    public static T Get<T>(this Component c, string path) where T : Component
    {
        GameObject child = GetObject(c, path);
        return child != null ? child.GetComponent<T>() : null;
    }

    /// <summary>
    /// For example, GetLabel(go, "title/text") gives the UILabel on text under title under go, or
    /// null.
    /// </summary>
    public static UILabel GetLabel(this GameObject go, string path)
    {
        return Get<UILabel>(go, path);
    }

    public static UILabel GetLabel(this Component c, string path)
    {
        return Get<UILabel>(c, path);
    }

    public static UISprite GetSprite(this GameObject go, string path)
    {
        return Get<UISprite>(go, path);
    }

    public static UISprite GetSprite(this Component c, string path)
    {
        return Get<UISprite>(c, path);
    }

    public static UIButton GetButton(this GameObject go, string path)
    {
        return Get<UIButton>(go, path);
    }

    public static UIButton GetButton(this Component c, string path)
    {
        return Get<UIButton>(c, path);
    }
}
