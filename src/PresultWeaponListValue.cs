/*
 * Protobuf-net response wrapping an ActionResult and a PweaponListValue array.
 */
using ProtoBuf;
[ProtoContract]
public class PresultWeaponListValue
{
    [ProtoMember(1)]
    public ActionResult actionResult;
    [ProtoMember(2)]
    public PweaponListValue[] listvo;
}
