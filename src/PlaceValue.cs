/*
 * Protobuf-net message describing one place entry, with tags 1 through 17 in declaration order. It
 * mixes identity fields (user_id, nickname, family data, huid), location ids (place_id, region_id,
 * region_pos) and integer counters such as prestige and battle_num. is_friend sits at the last
 * tag, 17.
 */
using ProtoBuf;

[ProtoContract]
public class PlaceValue
{
    [ProtoMember(1)]
    public int user_id;
    [ProtoMember(2)]
    public int level;
    [ProtoMember(3)]
    public string nickname;
    [ProtoMember(4)]
    public string family_name;
    [ProtoMember(5)]
    public int avatarID;
    [ProtoMember(6)]
    public string place_words;//宣言
    [ProtoMember(7)]
    public int hostile;
    [ProtoMember(8)]
    public int prestige;
    [ProtoMember(9)]
    public int battle_num;
    [ProtoMember(10)]
    public int cold_time;
    [ProtoMember(11)]
    public int place_id;
    [ProtoMember(12)]
    public int region_id;
    [ProtoMember(13)]
    public int region_pos;
    [ProtoMember(14)]
    public int trbox;
    [ProtoMember(15)]
    public string huid;
    [ProtoMember(16)]
    public int family_id;
    [ProtoMember(17)]
    public int is_friend;
}
