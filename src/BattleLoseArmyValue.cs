/*
 * Combat power lost by each side, sent as BattleMapResultValue.losearmy.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleLoseArmyValue
{
    [ProtoMemberAttribute(1)]    
    //攻方的损失战力
    public Int32 ak_lose;
    [ProtoMemberAttribute(2)]    
    //防方的损失战力
    public Int32 df_lose;
}
