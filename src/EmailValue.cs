/*
 * Protobuf-net message for one mail item, with tags 1 through 16 in declaration order.
 * file_content nests an array of CommonRewardValue entries. The wire format keys on tag numbers,
 * so renumbering an existing member breaks decoding of data written under the old number.
 */
using ProtoBuf;
[ProtoContract]
public class EmailValue
{
    [ProtoMember(1)]
    public int id;
    [ProtoMember(2)]
    public int tid;// 源邮件ID
    [ProtoMember(3)]
    public int to_id;
    [ProtoMember(4)]
    public int from_id;
    [ProtoMember(5)]
    public string to_user;
    [ProtoMember(6)]
    public string from_user;
    [ProtoMember(7)]
    public string title;
    [ProtoMember(8)]
    public string content;
    [ProtoMember(9)]
    public int time;
    [ProtoMember(10)]
    public string fight_key;
    [ProtoMember(11)]
    public int type;// 邮件类型
    [ProtoMember(12)]
    public int have_file;
    [ProtoMember(13)]
    public CommonRewardValue[] file_content;
    [ProtoMember(14)]
    public int get_file;//领取附件
    [ProtoMember(15)]
    public int unread;// 已读未读
    [ProtoMember(16)]
    public int del;
}
