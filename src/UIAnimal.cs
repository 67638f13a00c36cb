/*
 * Moves a sprite character at constant speed toward a local target, or holds it standing for a set
 * time. The eight-way facing comes from the move direction and drives a UIActionAnimation to
 * match. Move and Stand each set one mode flag and clear the other. Update counts down that mode's
 * timer and, when it runs out, invokes the stored finish callback once.
 */
using UnityEngine;

public class UIAnimal : MonoBehaviour 
{
    /// <summary>
    /// These are band limits in degrees from straight up, 45 apart; they split the 0 to 180 result
    /// of Vector3.Angle into five bands on each side.
    /// </summary>
    public const float ANGLE1 = 22.5f;
    public const float ANGLE2 = 67.5f;
    public const float ANGLE3 = 112.5f;
    public const float ANGLE4 = 157.5f;

    [HideInInspector]
    public UIActionAnimation.Dire dire;
    public UIActionAnimation anim;
    public ColliderObserver zoom;
    public ColliderObserver range;
    public VoidEventHandler onMoveFinished;
    public VoidEventHandler onStandFinished;

    protected bool mIsMove = false;
    protected bool mIsStand = false;

    protected float mMoveTime = 0f;
    protected float mStandTime = 0f;
    protected Vector3 mMoveSpeed = new Vector3();
    protected Vector3 mMoveTarget = new Vector3();
    private float mDistance;

    protected virtual void Start()
    {
    }

    protected virtual void Update()
    {
        if (mIsMove)
        {
            // While time remains, velocity is added each frame; on the frame the timer runs out,
            // the object snaps to mMoveTarget, which absorbs any overshoot from the last step.
            mMoveTime -= Time.deltaTime;
            if (mMoveTime > 0f)
            {
                Vector3 offset = mMoveSpeed * Time.deltaTime;
                transform.localPosition += offset;
            }
            else
            {
                // The flag is cleared before the callback so that a callback starting a new Move
                // or Stand is not undone by this frame.
                mIsMove = false;
                transform.localPosition = mMoveTarget;
                if (onMoveFinished != null)
                {
                    onMoveFinished();
                }
                else
                {
                    // With no callback, the character settles into its stand animation, facing the
                    // direction it moved.
                    anim.PlayStandAction(dire: dire);
                }
            }
        }
        else if (mIsStand)
        {
            mStandTime -= Time.deltaTime;
            if (mStandTime <= 0f)
            {
                mIsStand = false;
                if (onStandFinished != null)
                {
                    onStandFinished();
                }
            }
        }
    }
    
    public void Move(float speed, Vector3 target, VoidEventHandler onFinished = null)
    {
        Vector3 dis = target - transform.localPosition;
        mMoveTarget = target;
        mDistance = dis.magnitude;
        // Travel time is distance over speed, so 200 units at speed 40 takes 5 seconds; the
        // velocity is the unit direction times speed.
        mMoveTime = (dis.magnitude / speed);
        mMoveSpeed = dis.normalized * speed;
        
        // The angle is measured from +y, so the sign of x picks the side. A target straight right
        // gives 90, which is RIGHT, and 30 with positive x gives RIGHTUP. When x is zero, the left
        // branch is taken.
        float angle = Vector3.Angle(dis, Vector3.up);
        if (dis.x > 0)
        {
            if (angle >= ANGLE4)
            {
                dire = UIActionAnimation.Dire.DOWN;
            }
            else if (angle >= ANGLE3)
            {
                dire = UIActionAnimation.Dire.RIGHTDOWN;
            }
            else if (angle >= ANGLE2)
            {
                dire = UIActionAnimation.Dire.RIGHT;
            }
            else if (angle >= ANGLE1)
            {
                dire = UIActionAnimation.Dire.RIGHTUP;
            }
            else
            {
                dire = UIActionAnimation.Dire.UP;
            }
        }
        else 
        {
            if (angle >= ANGLE4)
            {
                dire = UIActionAnimation.Dire.DOWN;
            }
            else if (angle >= ANGLE3)
            {
                dire = UIActionAnimation.Dire.LEFTDOWN;
            }
            else if (angle >= ANGLE2)
            {
                dire = UIActionAnimation.Dire.LEFT;
            }
            else if (angle >= ANGLE1)
            {
                dire = UIActionAnimation.Dire.LEFTUP;
            }
            else
            {
                dire = UIActionAnimation.Dire.UP;
            }
        }

        anim.PlayMoveAction(dire: dire);
        onMoveFinished = onFinished;
        mIsMove = true;
        mIsStand = false;
    }

    public void Stand(float time, UIActionAnimation.Dire dire = UIActionAnimation.Dire.NULL, VoidEventHandler onFinished = null)
    {
        if (dire != UIActionAnimation.Dire.NULL)
        {
            this.dire = dire;
        }
        mStandTime = time;
        anim.PlayStandAction(dire: this.dire);
        onStandFinished = onFinished;
        mIsStand = true;
        mIsMove = false;
    }

    public void LookAt(Vector3 target)
    {
        // Rotates the object so its local +x axis points from the current position toward the
        // target.
        transform.localRotation = Quaternion.FromToRotation(Vector3.right, target - transform.localPosition);
    }
}
