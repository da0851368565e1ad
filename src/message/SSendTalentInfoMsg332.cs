/*
 * Carries talent data in a protobuf-net message: required integers leftPoint and washNum under
 * tags 1 and 4, and two repeated nested lists of TalentTypeInfo and TalentInfo under tags 2 and 3.
 * The lists are get-only and never null, and protobuf-net fills them in place when reading.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SSendTalentInfoMsg332")]
	public class SSendTalentInfoMsg332 : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<TalentTypeInfo> _talentTypeInfo = new global::System.Collections.Generic.List<TalentTypeInfo>();

		private readonly global::System.Collections.Generic.List<TalentInfo> _talentInfo = new global::System.Collections.Generic.List<TalentInfo>();

		private int _leftPoint;

		private int _washNum;

		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Required here, so a zero leftPoint is still written, unlike the optional leftPoint of
		/// STalentLevelUpResultMsg334 and STalentWashResultMsg336.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "leftPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int leftPoint
		{
			get
			{
				return this._leftPoint;
			}
			set
			{
				this._leftPoint = value;
			}
		}

		[global::ProtoBuf.ProtoMember(2, Name = "talentTypeInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<TalentTypeInfo> talentTypeInfo
		{
			get
			{
				return this._talentTypeInfo;
			}
		}

		/// <summary>
		/// Each TalentInfo goes out as a separate length-delimited submessage with tag 3, and the
		/// order in the list is kept on the wire.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, Name = "talentInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<TalentInfo> talentInfo
		{
			get
			{
				return this._talentInfo;
			}
		}

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = "washNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int washNum
		{
			get
			{
				return this._washNum;
			}
			set
			{
				this._washNum = value;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
