/*
 * Protocol-buffer contract, serialized by protobuf-net, that describes one equipment entry: three
 * integer fields and a repeated list of AmuletSkillInfo messages. Any unknown fields read from the
 * wire are kept in the extension object, so they survive re-serialization.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="AmuletEquipDetailInfo")]
	public class AmuletEquipDetailInfo : IExtensible
	{
		private int _equip;
		private int _state;
		private int _level;
		private IExtension extensionObject;
		/// <summary>
		/// Readonly and created up front, so skillInfo is never null. protobuf-net fills it through
		/// the getter and appends one element for each tag-4 entry it reads.
		/// </summary>
		private readonly List<AmuletSkillInfo> _skillInfo = new List<AmuletSkillInfo>();

		public AmuletEquipDetailInfo(){}

		[ProtoMember(1, IsRequired = true, Name="equip", DataFormat = DataFormat.TwosComplement)]
		public int equip
		{
			get { return this._equip; }
			set { this._equip = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="state", DataFormat = DataFormat.TwosComplement)]
		public int state
		{
			get { return this._state; }
			set { this._state = value; }
		}

		/// <summary>
		/// This field is optional with a default of 0, so protobuf-net omits it when level is 0. A
		/// reader therefore cannot tell a zero level from an absent one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="level", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int level
		{
			get { return this._level; }
			set { this._level = value; }
		}

		[ProtoMember(4, Name="skillInfo", DataFormat = DataFormat.Default)]
		public List<AmuletSkillInfo> skillInfo
		{
			get { return this._skillInfo; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
