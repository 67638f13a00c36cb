/*
 * Decorative tree. It picks one of three sprites at random, changes its width and height by up to
 * 20 units each way and starts its animation after a random delay below the inspector delayTime.
 * After starting the animation it disables itself.
 */
using UnityEngine;

[RequireComponent(typeof(Animation))]
public class UITree : MonoBehaviour
{
    public float delayTime;
    public UISprite body;
    private Animation anim;
    private float currentTime;
    void Start()
    {
        anim = this.GetComponent<Animation>();
        anim.Stop();
        delayTime = Random.Range(0, delayTime);
        body.spriteName = "tree" + Random.Range(1, 4);
        body.MakePixelPerfect();
        body.width += Random.Range(-20, 21);
        body.height += Random.Range(-20, 21);
    }
    void Update()
    {
        // A zero delay starts the animation on the first frame.
        if (delayTime == 0)
        {
            anim.Play();
            this.enabled = false;
        }
        currentTime += Time.deltaTime;
        if (currentTime >= delayTime)
        {
            anim.Play();
            this.enabled = false;
            currentTime = 0;
        }
    }
}
