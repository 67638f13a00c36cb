/*
 * Protobuf-net message contracts for the Talchemy responses; protobuf-net reads and writes fields
 * by the tag numbers in ProtoMember, not by name or declaration order. Each top-level response
 * puts an ActionResult at tag 1 and then its payload, mostly a List_vo array of the matching row
 * type. Renumbering a tag or changing a field's type would stop existing encoded messages from
 * decoding into these fields.
 */
using ProtoBuf;

[ProtoContract]
public class TalchemyInfoValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public int shed;

    [ProtoMember(3)]
    public TalchemyInfoListValue[] List_vo;
}

[ProtoContract]
public class TalchemyInfoListValue
{
    /// <summary>
    /// Material_id is a string while Id and Time are ints; tags 1 to 3 fix the order on the wire.
    /// </summary>
    [ProtoMember(1)]
    public string Material_id;

    [ProtoMember(2)]
    public int Id;

    [ProtoMember(3)]
    public int Time;
}

[ProtoContract]
public class TalchemyMedicineInfoValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public TalchemyMedicineInfoListValue[] List_vo;
}

[ProtoContract]
public class TalchemyMedicineInfoListValue
{
    [ProtoMember(1)]
    public int itemid;

    [ProtoMember(2)]
    public int num;
};

[ProtoContract]
public class TalchemyMulctListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public int F_count;

    [ProtoMember(3)]
    public int M_count;

    [ProtoMember(4)]
    public TalchemyMulctListListValue[] List_vo;

    /// <summary>
    /// B_count takes tag 5 though it is declared after List_vo; only the tag number counts for
    /// decoding.
    /// </summary>
    [ProtoMember(5)]
    public int B_count;
};

[ProtoContract]
public class TalchemyMulctListListValue
{
    [ProtoMember(1)]
    public int Itemid;

    [ProtoMember(2)]
    public string Name;

    [ProtoMember(3)]
    public int Headid;

    [ProtoMember(4)]
    public int Level;

    [ProtoMember(5)]
    public int Userid;
}

[ProtoContract]
public class TalchemySnatchMulctValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;

    [ProtoMember(2)]
    public FightMapResultValue[] List_vo;
}
