/*
 * Protobuf contracts for a team battle reply. TeamBattleFightValue holds an action result, a
 * battle key and one TeamInfoValue. TeamInfoValue splits UserInfoValue entries into ak and df
 * groups named One, Two, Three and Special, and adds ChannelInfoValue arrays and
 * BattleRoundInfoValue records. The ProtoMember numbers set the wire layout, so renumbering a
 * field breaks decoding of existing messages.
 */
using ProtoBuf;

[ProtoContract]
public class BattleRoundInfoValue
{
    [ProtoMember(1)]
    public UserInfoValue[] userinfo ;

    [ProtoMember(2)]
    public string battleKey ;

    /// <summary>
    /// Carried as a plain int; no enum limits its values here.
    /// </summary>
    [ProtoMember(3)]
    public int winSide ;

}

[ProtoContract]
public class ChannelInfoValue 
{
    [ProtoMember(1)]
    public UserInfoValue[] userInfo;

    [ProtoMember(2)]
    public int battleRoundFive;

    [ProtoMember(3)]
    public BattleInfoValue battleInfo ;
}
[ProtoContract]
public class TeamBattleFightValue 
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public TeamInfoValue teamInfo;

    [ProtoMember(3)]
    public string battle_key;
}
[ProtoContract]
public class TeamInfoValue
{
     /// <summary>
     /// The One to Three groups are arrays, while the Special groups (fields 4 and 8) hold a single
     /// UserInfoValue each.
     /// </summary>
     [ProtoMember(1)]
    public UserInfoValue[] akInfoOne;

     [ProtoMember(2)]
     public UserInfoValue[] akInfoTwo;

     [ProtoMember(3)]
     public UserInfoValue[] akInfoThree;

     [ProtoMember(4)]
     public UserInfoValue akSpecial;

     [ProtoMember(5)]
     public UserInfoValue[] dfInfoOne ;

     [ProtoMember(6)]
     public UserInfoValue[] dfInfoTwo;

     [ProtoMember(7)]
     public UserInfoValue[] dfInfoThree;

     [ProtoMember(8)]
     public UserInfoValue dfSpecial;

     [ProtoMember(9)]
     public string akUnionName;

     [ProtoMember(10)]
     public string akFamilyHuId;

     [ProtoMember(11)]
     public string dfUnionName;

     [ProtoMember(12)]
     public string dfFamilyHuId;

     /// <summary>
     /// These channel arrays share the One, Two, Three and Special naming of the user groups.
     /// </summary>
     [ProtoMember(13)]
     public ChannelInfoValue[] channelOne;

     [ProtoMember(14)]
     public ChannelInfoValue[] channelTwo;

     [ProtoMember(15)]
     public ChannelInfoValue[] channelThree;

     [ProtoMember(16)]
     public ChannelInfoValue[] channelSpecial;

     [ProtoMember(17)]
     public BattleRoundInfoValue[] battleRoundInfo;

     [ProtoMember(18)]
     public int win;

     [ProtoMember(19)]
     public int winSpecial;

}
[ProtoContract]
public class UserInfoValue 
{
    /// <summary>
    /// The ids travel as strings, unlike the integer pos, tid and heroId fields.
    /// </summary>
    [ProtoMember(1)]
    public string serverid;

    [ProtoMember(2)]
    public string userid;

    [ProtoMember(3)]
    public string nickName;

    [ProtoMember(4)]
    public string accountid;

    [ProtoMember(5)]
    public int pos;

    [ProtoMember(6)]
    public int tid;

    [ProtoMember(7)]
    public int heroId;
}
