using ProtoBuf;

/// <summary>
/// Protobuf message with the model and flag values listed in OrientationModel.
/// </summary>
[ProtoContract]
public class FirstPlayModelValue
{
    [ProtoMember(1)]
    public int model;//见OrientationModel
    [ProtoMember(2)]
    public int flag; //见OrientationModel
}
