/*
 * Holds a controller whose OnDestroy is forwarded to the base CallMethod. It also holds a comparer
 * that orders family member entries by login status, then Family_place, then Level.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

public class FamilySelfController : Script
{
	public FamilySelfController() : base() {}

	protected void OnDestroy()
	{
		base.CallMethod("OnDestroy", (object)null);
	}

	public class FamilyMemberInfoDataComparer : System.Collections.Generic.IComparer<FamilyMemberInfoData>
	{
		public FamilyMemberInfoDataComparer() {}

		private static FamilySelfController.FamilyMemberInfoDataComparer mInstance = null;

		public int Compare(FamilyMemberInfoData valueA, FamilyMemberInfoData valueB)
		{
			int result;
			// Login_status 1 sorts before any status above 1; for example A=1 and B=2 gives -1.
			// Every other pair, including both at 1, is a tie at this stage. int.Parse throws on a
			// non-numeric status.
			if (int.Parse(valueA.value.Login_status) == 1 && int.Parse(valueB.value.Login_status) > 1)
			{
				result = -1;
			}
			else
			{
				if (int.Parse(valueA.value.Login_status) > 1 && int.Parse(valueB.value.Login_status) == 1)
				{
					result = 1;
				}
				else
				{
					result = 0;
				}
			}

			// Ties are broken by Family_place ascending, then by Level descending, because B is
			// compared to A.
			if (result == 0)
			{
				result = (valueA.value.Family_place.CompareTo(valueB.value.Family_place));
				if (result == 0)
				{
					result = (valueB.value.Level.CompareTo(valueA.value.Level));
				}
			}

			return result;
		}

		public static FamilySelfController.FamilyMemberInfoDataComparer Instance
		{
			get
			{
				if (mInstance == null)
				{
					mInstance = new FamilySelfController.FamilyMemberInfoDataComparer();
				}

				return mInstance;
			}
		}
	}

}
