/*
 * Static battle display helpers. Two methods forward report requests to the shared BattleModel,
 * and two map a 1-based slot number to a screen offset and a draw depth for either side of a grid.
 * OnDestroy passes the destroy event on through CallMethod.
 */
using UnityEngine;

public class BattleController : Script
{
	public delegate UIBattleTeam GetTeamHandler(string server, string id, int tid);
	public delegate void ChangeHpHandler(int num, bool isOwn);

	public const int OFFSET_X = 140;
	public const int OFFSET_Y = 65;
	public const float SOLDIER_DELAY = 0.2f;
	public const float SHAKER_TIME = 0.4f;
	public const float EFFECT_DELAY = 0.5f;
	public const float CAMERA_SPEED = 0.3f;
	public const float SKILL_DELAY = 2.5f;
	public const float RATE_OFFSET = 0.5f;
	public const int MIN_STEP = 1;
	public const int MAX_STEP = 3;

	public static void ShowReport(string key, bool showCity = true)
	{
		ModelManager.GetModel<BattleModel>().RequestBattleKey(key, showCity);
	}

	public static void ShowTeamReport(string key)
	{
		ModelManager.GetModel<BattleModel>().RequestTeamBattleKey(key);
	}

	public static Vector3 GetVectorByPos(int pos, bool isOwn, int count = 3, float random = 0)
	{
		return GetVectorByPos(pos, OFFSET_X, OFFSET_Y, isOwn, count, random);
	}

	/// <summary>
	/// r1 is the 0-based row and r2 the 0-based column of the slot. Example with pos 5 and count 3:
	/// r1 = 1, r2 = 1 and mid = 1. Own side gives (-140, -65); the other side gives (140, 65).
	/// </summary>
	public static Vector3 GetVectorByPos(int pos, int offsetX, int offsetY, bool isOwn, int count = 3, float random = 0)
	{
		// Returning early avoids dividing by a zero count on the next lines.
		if (count == 0) return Vector3.zero;
		int r1 = (pos - 1) / count;
		int r2 = (pos - 1) % count;
		int pX, pY;
		// Centre column used to centre the grid; count 3 gives 1.
		int mid = (count - 1) / 2;

		if (isOwn)
		{
			pX = (r2 - r1 - mid) * offsetX;
			pY = (-r2 - r1 + mid) * offsetY;
		}
		else
		{
			pX = -(-r2 - r1 + mid) * offsetX;
			pY = -(r2 - r1 - mid) * offsetY;
		}

		// Any positive random adds an independent jitter in [-random, random] to each axis; zero
		// or less places the slot exactly.
		if (random > 0) return new Vector3(pX + Random.Range(-random, random), pY + Random.Range(-random, random));
		else return new Vector3(pX, pY);
	}

	public static int GetDepthByPos(int pos, bool isOwn, int count = 3)
	{
		if (count == 0) return 0;
		int r1 = (pos - 1) / count;
		int r2 = (pos - 1) % count;
		// Own side uses the slot number itself as depth. The other side uses count - row + column,
		// so pos 5 with count 3 gives 3.
		return isOwn ? pos : count - r1 + r2;
	}

	protected virtual void OnDestroy()
	{
		CallMethod("OnDestroy");
	}
}
