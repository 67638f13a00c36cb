/*
 * Protobuf contract wrapping an array of EquipBuffValue entries as field 1.
 */
using ProtoBuf;

[ProtoContract]
public class PushUserEquipBuffValue
{
    /// <summary>
    /// 列表
    /// <summary>

    [ProtoMember(1)]
    public EquipBuffValue[] listvo;

}
