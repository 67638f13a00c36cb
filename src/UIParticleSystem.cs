using UnityEngine;

/// <summary>
/// Battle effect (missile, fire, hit): positions are in its parent's space. Move flies it to a
/// point at a given speed and returns the flight time, LookAt turns it toward a point, SetVisable
/// shows or hides it.
/// </summary>
public class UIParticleSystem : MonoBehaviour
{
    /// <summary>
    /// Turns the effect about z so its x axis points at target; a target straight above gives 90.
    /// </summary>
    public void LookAt(Vector3 target)
    {
        Vector3 dir = target - transform.localPosition;
        float angle = System.MathF.Atan2(dir.y, dir.x) * 180f / Mathf.PI;
        transform.localEulerAngles = new Vector3(0f, 0f, angle);
    }

    /// <summary>
    /// Flies from the current position to target at speed units a second, facing the target, and
    /// returns the time that takes (distance / speed; 900 units at 1800 take 0.5 s). A speed of 0
    /// or less puts it there at once. destroyOnArrive removes the effect when it lands.
    /// </summary>
    public float Move(float speed, Vector3 target, bool destroyOnArrive = false)
    {
        SetVisable(true);
        LookAt(target);
        float duration = speed > 0f ? Vector3.Distance(transform.localPosition, target) / speed : 0f;
        if (duration > 0f)
        {
            TweenPosition.Begin(gameObject, duration, target);
        }
        else
        {
            transform.localPosition = target;
        }
        if (destroyOnArrive)
        {
            Destroy(gameObject, duration);
        }
        return duration;
    }

    public void SetVisable(bool visible)
    {
        gameObject.SetActive(visible);
    }
}
