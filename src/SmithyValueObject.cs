/*
 * Serializable data holders for the smithy: a compose-list entry with an id, counts and flags, and
 * two wrappers around ItemValue arrays, one of which carries an isLight number.
 */
using System;

[Serializable]
public class SmithyComposeItemValue
{
    public int id;

    public int count;

    public bool isCompose;

    public int quantity;

    public string tidAndTid;

    public bool isLight = false;
}
/// <summary>
/// vo
/// </summary>
[Serializable]
public class SmithyEquipItemValue
{
    public ItemValue[] item;

    public int isLight; //  当打开合成界面的时候，是否要合成装备，0代表不合，1代表装备1位置，2代表合成装备2位置;
}

[Serializable]
public class SmithyWeaponItemValue
{
    public ItemValue[] item;
}
