/*
 * Protobuf record describing an opponent: identity, level, family, power, formation, rank order,
 * portrait and hero list.
 */
using ProtoBuf;

[ProtoContract]
public class DefianterValue
	{
		[ProtoMember(1)]
		public string nickname;
		[ProtoMember(2)]
		public int level;
		[ProtoMember(3)]
		public string familyname;
		[ProtoMember(4)]
		public int power;
		[ProtoMember(5)]
		public int form_id;
        [ProtoMember(6)]
        public int order_num;
        [ProtoMember(7)]
        public int pic;
        [ProtoMember(8)]
        public int user_id;
        [ProtoMember(9)]
        public string huid;
		/// <summary>
		/// Each entry gives a hero id, level and quality, as DeheroValue.
		/// </summary>
		[ProtoMember(10)]
		public DeheroValue[] hero_info;
	}
