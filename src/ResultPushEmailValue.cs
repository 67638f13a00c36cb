/*
 * Protobuf-net message with an integer tatal, a PushResourceValue array and an integer type.
 */
using ProtoBuf;
[ProtoContract]
public class ResultPushEmailValue
{
    [ProtoMember(1)]
    public int tatal;
    [ProtoMember(2)]
    public PushResourceValue[] pushEmail;
    [ProtoMember(3)]
    public int type;//0新手推送，1被打才推送
}
