/*
 * Jitters a transform around a saved local position. Shake saves the position if idle, enables the
 * component and schedules EndShake after the duration. While enabled, Update moves the transform
 * one random step every 0.05 seconds along one axis. EndShake disables the component and puts the
 * transform back.
 */
using UnityEngine;

public class BattleShaker : MonoBehaviour
{

	public enum Type
	{
		Horizontal,
		Vertical
	}

	private Type mType;
	private float mTime;
	private Vector3 mCurPosition;
	private Vector3 mPosition;

	private void OnDestroy()
	{
		// Drops a pending EndShake so it doesn't run on a destroyed object.
		UpdateManager.GetInstance().RemoveDelayCall(EndShake);
	}

	private void Update()
	{
		mTime += Time.deltaTime;
		if (mTime >= 0.05f)
		{
			mTime -= 0.05f;
			DoShake();
		}
	}

	private void DoShake()
	{
		mCurPosition = transform.localPosition;
		// The step is 1 to 4 times 0.3% of Config.RealHeight.
		float num = NGUITools.RandomRange(1, 4) * Config.RealHeight * 0.003f;
		if (mType == Type.Vertical)
		{
			// Past the saved point the step flips sign, so the transform swings back and forth
			// around it.
			if (mCurPosition.y > mPosition.y) num = -num;
			mCurPosition.y += num;
		}
		else
		{
			if (mCurPosition.x > mPosition.x) num = -num;
			mCurPosition.x += num;
		}
		transform.localPosition = mCurPosition;
	}

	public void Shake(float duration, Type type = Type.Horizontal)
	{
		// A call that starts a shake saves the current position; EndShake returns to it.
		if (!enabled) mPosition = transform.localPosition;
		StartShake(type);
		UpdateManager.GetInstance().DelayCall(EndShake, duration);
	}

	public void StartShake(Type type)
	{
		// A shake already running keeps its axis and timer.
		if (enabled) return;
		mType = type;
		mTime = 0;
		enabled = true;
	}

	public void EndShake()
	{
		enabled = false;
		transform.localPosition = mPosition;
	}
}
