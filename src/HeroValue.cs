/*
 * Protobuf-net message for one hero record, with eighteen tagged members numbered 1 to 18 in
 * declaration order. Clone builds a new HeroValue by copying each field one by one.
 * HeroValueCache's constructor reads the same fields into its own shape, storing id as tid.
 */
using ProtoBuf;

[ProtoContract]
public class HeroValue
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public int user_id;
    [ProtoMember(3)]
    public int hero_id;
    [ProtoMember(4)]
    public int star;
    [ProtoMember(5)]
    public int quality_id;
    [ProtoMember(6)]
    public int level;
    [ProtoMember(7)]
    public int exp;
    [ProtoMember(8)]
    public int commander_added;
    [ProtoMember(9)]
    public int strength_added;
    [ProtoMember(10)]
    public int intelligence_added;
    [ProtoMember(11)]
    public int skill_id;
    [ProtoMember(12)]
    public int skill_lv;
    [ProtoMember(13)]
    public int skill_exp;
    [ProtoMember(14)]
    public int talent_refresh_count;
    [ProtoMember(15)]
    public int talent_refresh_time;
    [ProtoMember(16)]
    public string talent_id_arr;
    [ProtoMember(17)]
    public int is_counsellor;
    [ProtoMember(18)]
    public int status;
    /// <summary>
    /// Makes a shallow copy in which every member except talent_id_arr is an int. The talent_id_arr
    /// string reference is shared, but strings cannot change in place, so an edit to one copy never
    /// reaches the other. A field added to the class must also be added to this initializer, or
    /// clones leave it at its default.
    /// </summary>
    public HeroValue Clone()
    {
        HeroValue value = new HeroValue()
        {
               id = id,
               user_id = user_id,
                hero_id = hero_id,
                star = star,
               quality_id = quality_id,
                level = level,
                exp = exp,
                commander_added = commander_added,
                strength_added = strength_added,
               intelligence_added = intelligence_added,
                skill_id = skill_id,
                skill_lv = skill_lv,
                skill_exp = skill_exp,
                talent_refresh_count = talent_refresh_count,
                talent_refresh_time = talent_refresh_time,
                talent_id_arr = talent_id_arr,
               is_counsellor = is_counsellor,
                status = status,
        };
        return value;
    }
}
