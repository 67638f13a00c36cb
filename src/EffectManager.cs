/*
 * Builds small NGUI effect objects on the Module layer under a given parent: animation holders, an
 * animated name banner that removes itself, and a full-screen input blocker. Each object starts at
 * the parent's origin with unit scale unless set otherwise.
 */
using System;
using UnityEngine;


public class EffectManager 
{
    public static UIAnimation Show(string name, string prefix, Transform parent) {
        GameObject go = new GameObject();
        go.layer = LayerMask.NameToLayer("Module");
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.name = "EffectAnimation";
        UIAnimation anim = go.AddComponent<UIAnimation>();
        anim.prefix = prefix;
        return anim;
    }

    /// <summary>
    /// This overload adds a UIPanel at the given depth and puts the UIAnimation on a sprite widget
    /// child, so the returned animation lives on that child.
    /// </summary>
    public static UIAnimation Show(string name, string prefix, int depth, Transform parent)
    {
        GameObject go = new GameObject();
        go.layer = LayerMask.NameToLayer("Module");
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.name = "EffectAnimation";

        UIPanel panel = go.AddComponent<UIPanel>();
        panel.depth = depth;
        UISprite sprite= NGUITools.AddWidget<UISprite>(go);
        UIAnimation anim = sprite.gameObject.AddComponent<UIAnimation>();
        anim.prefix = prefix;
        return anim;
    }

    public static void ShowName(string name, Transform parent, int depth)
    {
        // The atlas is the Controls asset from the Common module.
        UIAtlas atlas = AssetManager.LoadAtCommon("Controls", typeof(UIAtlas)) as UIAtlas;
        GameObject go = new GameObject();
        go.layer = LayerMask.NameToLayer("Module");
        go.transform.parent = parent;
        // The banner starts at three times size, and MakePixelPerfect sizes the sprite to its
        // source pixels.
        go.transform.localScale = new Vector3(3,3,1);
        go.transform.localPosition = Vector3.zero;
        go.name = "NameEffect";

        UIPanel panel = go.AddComponent<UIPanel>();
        panel.depth = depth;
        UISprite sprite = NGUITools.AddWidget<UISprite>(go);
        sprite.atlas = atlas;
        sprite.spriteName = name;
        sprite.MakePixelPerfect();
        //放大与缩小
        TweenScale tween= TweenScale.Begin(go, 0.15f, new Vector3(0.8f, 0.8f, 1));
        EventDelegate.Add(tween.onFinished, delegate() {
            tween = TweenScale.Begin(go, 0.1f, Vector3.one);
            tween.method = UITweener.Method.BounceIn;
            EventDelegate.Add(tween.onFinished, delegate() {
                TweenAlpha tweenA= TweenAlpha.Begin(go, 0.5f, 0);
                tweenA.delay = 1;
                EventDelegate.Add(tweenA.onFinished, delegate () {
                    UnityEngine.Object.Destroy(go);
                });
            });
        }, true);
    }

    //创建遮罩屏蔽
    public static GameObject LockScreen(Transform parent) {
        GameObject go = new GameObject();
        go.layer = LayerMask.NameToLayer("Module");
        go.transform.parent = parent;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;
        go.name = "ScreenLocker";

        UIPanel panel = go.AddComponent<UIPanel>();
        // Depth 999 draws the blocker above lower panels, and the collider spans Config.RealWidth
        // by RealHeight to catch clicks. The caller unlocks the screen by destroying the returned
        // object.
        panel.depth = 999;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(Config.RealWidth,Config.RealHeight,0);
        NGUITools.AddWidget<UIWidget>(go);

        return go;
    }
    
}
