/*
 * Protobuf-net response whose actionResult field is typed GeneralsTalentValue, paired with a
 * MedalValue.
 */
using ProtoBuf;
[ProtoContract]
public class ResultMedalValue
{
    [ProtoMember(1)]
    public GeneralsTalentValue actionResult;
    [ProtoMember(2)]
    public MedalValue mDedal;
}
