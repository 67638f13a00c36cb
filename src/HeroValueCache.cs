/*
 * Mutable copy of a HeroValue that adds fields the message lacks: is_on, is_tranning, and lists of
 * ItemValue, HeroMedicamentValue and StoneFuInfoVOListValue entries. The class has no
 * ProtoContract attribute, so protobuf-net does not treat it as a message.
 */
using System.Collections.Generic;

using ProtoBuf;

public class HeroValueCache
{
    public int tid;
    public int user_id;
    public int hero_id;
    public int star;
    public int quality_id;
    public int level;
    public int exp;
    public int commander_added;
    public int strength_added;
    public int intelligence_added;
    public int skill_id;
    public int skill_lv;
    public int skill_exp;
    public int talent_refresh_count;
    public int talent_refresh_time;
    public string talent_id_arr;
    public int is_counsellor;
    public int status;

    public int is_on;
    public List<ItemValue> hasPut;

    public int is_tranning;//表示是否正在修炼0是未修炼，1是正在修
    public List<HeroMedicamentValue> medicamentValue;
    public List<StoneFuInfoVOListValue> runeValue;

    /// <summary>
    /// Copies every HeroValue field and stores data.id as tid; data must not be null, because its
    /// fields are read directly. is_tranning and is_on start at 0, and each list starts empty
    /// rather than null, so callers can Add to it straight away.
    /// </summary>
    public HeroValueCache(HeroValue data)
    {
        tid = data.id;
        user_id = data.user_id;
        hero_id = data.hero_id;
        star = data.star;
        quality_id = data.quality_id;
        level = data.level;
        exp = data.exp;
        commander_added = data.commander_added;
        strength_added = data.strength_added;
        intelligence_added = data.intelligence_added;
        skill_id = data.skill_id;
        skill_lv = data.skill_lv;
        skill_exp = data.skill_exp;
        talent_refresh_count = data.talent_refresh_count;
        talent_refresh_time = data.talent_refresh_time;
        talent_id_arr = data.talent_id_arr;
        is_counsellor = data.is_counsellor;
        status = data.status;
        is_tranning = 0;
        is_on = 0;
        hasPut = new List<ItemValue>();
        medicamentValue = new List<HeroMedicamentValue>();
        runeValue = new List<StoneFuInfoVOListValue>();
    }
}
