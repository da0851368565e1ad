/*
 * Protobuf-net contract for one equipment's data: required equip and level integers and a repeated
 * AmuletSkillInfo list. It has the fields of AmuletEquipDetailInfo except state. Here level is
 * required, and every tag after equip is one lower than in that contract.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="SRspAmuletEquipInfo2065")]
	public class SRspAmuletEquipInfo2065 : IExtensible
	{
		private int _equip;
		private int _level;
		private IExtension extensionObject;
		/// <summary>
		/// Readonly and never null. An empty list writes no tag 3 at all.
		/// </summary>
		private readonly List<AmuletSkillInfo> _skillInfo = new List<AmuletSkillInfo>();

		public SRspAmuletEquipInfo2065(){}

		[ProtoMember(1, IsRequired = true, Name="equip", DataFormat = DataFormat.TwosComplement)]
		public int equip
		{
			get { return this._equip; }
			set { this._equip = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="level", DataFormat = DataFormat.TwosComplement)]
		public int level
		{
			get { return this._level; }
			set { this._level = value; }
		}

		[ProtoMember(3, Name="skillInfo", DataFormat = DataFormat.Default)]
		public List<AmuletSkillInfo> skillInfo
		{
			get { return this._skillInfo; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
