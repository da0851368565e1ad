/*
 * Protobuf-net contract that pairs a skill id with a progress value, both required varint
 * integers. Instances are the list elements of SUpdateAmuletSkillProgress2067.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="AmuletSkillProgressUpdateInfo")]
	public class AmuletSkillProgressUpdateInfo : IExtensible
	{
		private int _skill;
		private int _progress;
		private IExtension extensionObject;

		public AmuletSkillProgressUpdateInfo(){}

		[ProtoMember(1, IsRequired = true, Name="skill", DataFormat = DataFormat.TwosComplement)]
		public int skill
		{
			get { return this._skill; }
			set { this._skill = value; }
		}

		/// <summary>
		/// TwosComplement writes a plain varint, so a negative progress costs ten bytes on the
		/// wire.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name="progress", DataFormat = DataFormat.TwosComplement)]
		public int progress
		{
			get { return this._progress; }
			set { this._progress = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
