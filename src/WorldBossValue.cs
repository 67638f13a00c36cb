/*
 * Protobuf contract for world boss state: open flag, boss id, current and maximum hp, timers,
 * cooldown values, a per-player hurt array, a nested kill record, level and name, each under its
 * own tag from 1 to 18.
 */
using ProtoBuf;

[ProtoContract]
public class WorldBossValue
{
	/// <summary>
	/// The tag numbers fix the wire layout, so renumbering any ProtoMember breaks decoding of
	/// messages built with the old numbers.
	/// </summary>
	[ProtoMember(1)]
	public int Open_flag;

	[ProtoMember(2)]
	public int Boss_id;

	[ProtoMember(3)]
	public int Boss_hp;
	[ProtoMember(4)]
	public int Max_boss_hp;
	[ProtoMember(5)]
	public int Left_time;

	[ProtoMember(6)]
	public string Time_list;

	[ProtoMember(7)]
	public int Ht_add;
	[ProtoMember(8)]
	public int Cold_time;

	[ProtoMember(9)]
	public int[] Self_hurt;
	[ProtoMember(10)]
	public int Cold_consume;

	[ProtoMember(11)]
	public int Auto_attack;
	/// <summary>
	/// Carries a whole FamilyKillBossValue message, not a string.
	/// </summary>
	[ProtoMember(12)]
	public FamilyKillBossValue Last_win_name;
	[ProtoMember(13)]
	public int Inspir_proc;
	[ProtoMember(14)]
	public int Inspire_time;
	[ProtoMember(15)]
	public int Level;
	[ProtoMember(16)]
	public int Reset_proc;
	[ProtoMember(17)]
	public string Name;
	[ProtoMember(18)]
	public int Clean_proc;

}
