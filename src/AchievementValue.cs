/*
 * Protobuf record for one achievement row; tags 1–6 travel on the wire.
 */
using ProtoBuf;
using LitJson;

[ProtoContract]
public class AchievementValue
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public int user_id;
    [ProtoMember(3)]
    public int type;
    [ProtoMember(4)]
    public int aid;
    [ProtoMember(5)]
    public int num;
    [ProtoMember(6)]
    public int status;

    /// <summary>
    /// Untagged, so it is never serialized and stays client-side only.
    /// </summary>
    public bool isEffect;
}
