/*
 * Makes a character wander by chaining random steps: each move or stand ends by calling NextState,
 * and entering the zoom trigger starts a new step at once.
 */
using UnityEngine;

public class UIPeople : UIAnimal 
{
    public const float DEFAULT_SPEED = 40f;

    protected override void Start()
    {
        base.Start();

        zoom.onEnterTrigger = OnEnterTrigger;
        NextState();
    }

    public void NextState()
    {
        // The int overload of Random.Range excludes its maximum, so this is an even choice between
        // moving and standing.
        if (Random.Range(0, 2) == 0)
        {
            Vector3 target = new Vector3(Random.Range(-500f, 500f), Random.Range(-320f, 320f));
            Move(DEFAULT_SPEED, target, NextState);
        }
        else
        {
            Stand(3f, onFinished:NextState);
        }
    }

    protected void OnEnterTrigger(Collider other)
    {
        NextState();
    }
}
