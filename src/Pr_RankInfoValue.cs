/*
 * Protobuf-net contracts for the rank board responses: power, prosperity, hero and family. Each
 * response wraps an ActionResult and a list_vo array of rows. Three of the four (power,
 * prosperity, family) also carry myRank at tag 3; RankHeroListValue has no tag 3.
 * HeroInfoListValue nests its own HeroInfoValue array at tag 10, so a hero board row brings its
 * hero details with it.
 */
using ProtoBuf;

/// <summary>
/// 英雄战力排行榜
/// </summary>
[ProtoContract]
public class RankUserPowerListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public RankUserPowerValue[] list_vo;

    [ProtoMember(3)]
    public int myRank;
}

[ProtoContract]
public class RankUserPowerValue
{

    [ProtoMember(1)]
    public int userId;

    [ProtoMember(2)]
    public string nickname;

    [ProtoMember(3)]
    public int level;

    [ProtoMember(4)]
    public int num;

    [ProtoMember(5)]
    public int order;

    [ProtoMember(6)]
    public int avatarID;
}

/// <summary>
/// 繁荣度榜
/// </summary>
[ProtoContract]
public class RankProsperityInfoValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public BattleProsperityListValue[] list_vo;

    [ProtoMember(3)]
    public int myRank;
}

/// <summary>
/// 英雄排行榜
/// </summary>
[ProtoContract]
public class RankHeroListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public HeroInfoListValue[] list_vo;
}

[ProtoContract]
public class HeroInfoListValue
{
    [ProtoMember(1)]
    public string nickname;

    [ProtoMember(2)]
    public int level;

    [ProtoMember(3)]
    public string familyname;

    [ProtoMember(4)]
    public int power;

    [ProtoMember(5)]
    public int form_id;

    [ProtoMember(6)]
    public int order_num;

    [ProtoMember(7)]
    public int pic;

    [ProtoMember(8)]
    public int user_id;

    [ProtoMember(9)]
    public string huid;

    [ProtoMember(10)]
    public HeroInfoValue[] hero_info;

    /// <summary>
    /// prosperity holds the last tag, 11; a message that leaves this tag out decodes with
    /// prosperity at 0.
    /// </summary>
    [ProtoMember(11)]
    public int prosperity; //繁荣度
}

[ProtoContract]
public class HeroInfoValue
{
    [ProtoMember(1)]
    public int hero_id;

    [ProtoMember(2)]
    public int hero_lv;

    [ProtoMember(3)]
    public int quality;

}

/// <summary>
/// 家族战力排行榜
/// </summary>
[ProtoContract]
public class RankFamilyInfoValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public RankFamilyListValue[] list_vo;

    [ProtoMember(3)]
    public int myRank;
}

[ProtoContract]
public class RankFamilyListValue
{
    [ProtoMember(1)]
    public string familyName;

    [ProtoMember(2)]
    public string owerName;

    [ProtoMember(3)]
    public int level;

    /// <summary>
    /// mRanking has no ProtoMember, so the serializer neither reads nor writes it; it is 0 after
    /// every decode until client code assigns it.
    /// </summary>
    public int mRanking;
}
