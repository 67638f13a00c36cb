/*
 * Plays directional character animations on top of UIAnimation. A state and a facing select the
 * sprite-name prefix from AnimationConfig tables, and the same tables give the frame rate and loop
 * flag. The sprite list is then rebuilt, so playback restarts from its first frame.
 */
using UnityEngine;

public class UIActionAnimation : UIAnimation 
{
    public enum State 
    {
        STAND,
        MOVE,
        ATTACK,
        NULL,
    }

    public enum Dire
    {
        UP,
        DOWN,
        LEFT,
        RIGHT,
        LEFTUP,
        LEFTDOWN,
        RIGHTUP,
        RIGHTDOWN,
        NULL,
    }

    [HideInInspector]
    public State state;

    [HideInInspector]
    public int arms = 90;

    [HideInInspector]
    public Dire dire = Dire.RIGHTUP;

    public void PlayAttackAction(float timeScale = 1f, Dire dire = Dire.NULL)
    {
        PlayAction(State.ATTACK, dire, timeScale);

        // UIAnimation.Update invokes this only when a non-looping list reaches its end, so attack
        // returns to stand only if AnimationConfig marks attack as non-looping.
        onFinished = delegate() 
        {
            PlayStandAction(timeScale);
        };
    }
    
    public void PlayMoveAction(float timeScale = 1f, Dire dire = Dire.NULL)
    {
        PlayAction(State.MOVE, dire, timeScale);
    }
    
    public void PlayStandAction(float timeScale = 1f, Dire dire = Dire.NULL)
    {
        PlayAction(State.STAND, dire, timeScale);
    }

    /// <summary>
    /// Passing NULL for either argument keeps the current state or facing, so the facing or the
    /// state can be changed on its own.
    /// </summary>
    public void PlayAction(State state, Dire dire, float timeScale)
    {
        if (state != State.NULL)
        {
            this.state = state;
        }

        if (dire != Dire.NULL)
        {
            this.dire = dire;
        }

        prefix = AnimationConfig.DIRE_STR[(int)this.dire] + AnimationConfig.STATE_STR[(int)this.state];
        ChangeFramerate(timeScale);
        loop = AnimationConfig.STATE_LOOP[(int)this.state];

        isPlay = true;
        mIndex = 0;
        RebuildSpriteList();
    }

    public void ChangeFramerate(float timeScale)
    {
        // The rate is the state's table rate times timeScale, floored: 12 at 1.5 gives 18 and 12
        // at 0.3 gives 3. A prefix containing none of these markers leaves framerate unchanged.
        if (prefix.IndexOf("stand_") > -1)
        {
            framerate = Mathf.FloorToInt(AnimationConfig.STATE_RATE[(int)state] * timeScale);
        }
        else if (prefix.IndexOf("move_") > -1)
        {
            framerate = Mathf.FloorToInt(AnimationConfig.STATE_RATE[(int)state] * timeScale);
        }
        else if (prefix.IndexOf("attack_") > -1)
        {
            framerate = Mathf.FloorToInt(AnimationConfig.STATE_RATE[(int)state] * timeScale);
        }
    }
}
