/*
 * Protobuf-net contracts for three shop lists: item store, limit store and resource store. Each
 * Presult response pairs an ActionResult with a listvo array of its own row type. Fields without a
 * ProtoMember tag (isSelect, mBuyNum, mCostGem) are skipped by the serializer. These fields start
 * at their defaults on each decode and hold client-side state.
 */
using ProtoBuf;

/// <summary>
/// 道具商店
/// </summary>
[ProtoContract]
public class ItemStoreItemValue
{
    [ProtoMember(1)]
    public int item_id;

    [ProtoMember(2)]
    public int gold;

    /// <summary>
    /// disrate comes as a string, unlike discount in the limit store row, which is an int.
    /// </summary>
    [ProtoMember(3)]
    public string disrate;

    /// <summary>
    /// isSelect is not serialized, so each decoded list starts with every row set to false.
    /// </summary>
    public bool isSelect;
}

/// <summary>
/// 打折商店
/// </summary>
[ProtoContract]
public class LimitStoreItemValue
{
    [ProtoMember(1)]
    public int item_id;

    [ProtoMember(2)]
    public int discount;

    public bool isSelect;
}

[ProtoContract]
public class PresultItemStoreValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public ItemStoreItemValue[] listvo;
}

[ProtoContract]
public class PresultLimitShopValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public LimitStoreItemValue[] listvo;
}

[ProtoContract]
public class PresultResourceShopValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public ResourceStoreItemValue[] listvo;
}

[ProtoContract]
public class ResourceStoreItemValue
{
    [ProtoMember(1)]
    public int id;

    [ProtoMember(2)]
    public int buy_type;

    /// <summary>
    /// is_open (tag 3) and if_open (tag 11) are separate fields on the wire and are decoded on
    /// their own.
    /// </summary>
    [ProtoMember(3)]
    public int is_open;

    [ProtoMember(4)]
    public int non_buy;

    [ProtoMember(5)]
    public int can_buy_num;

    [ProtoMember(6)]
    public int cost_type;

    [ProtoMember(7)]
    public int cost_num;

    [ProtoMember(8)]
    public int get_num_type;

    [ProtoMember(9)]
    public int get_num_num;

    [ProtoMember(10)]
    public int open_lv;

    [ProtoMember(11)]
    public int if_open;

    /// <summary>
    /// 自定义购买次数
    /// </summary>
    public int mBuyNum;

    /// <summary>
    /// 花费多少钻
    /// </summary>
    public int mCostGem;

}
