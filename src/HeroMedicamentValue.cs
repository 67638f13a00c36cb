/*
 * Protobuf-net message linking use_id and hero_id to an array of GeneralsCultureData entries.
 */
using ProtoBuf;
[ProtoContract]
public class HeroMedicamentValue
{
    [ProtoMember(1)]
    public int use_id; //stongUserId;
    [ProtoMember(2)]
    public int hero_id; //stongUserId || 武将的itemId;
    [ProtoMember(3)]
    public GeneralsCultureData[] array;
}
