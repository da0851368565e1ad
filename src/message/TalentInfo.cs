/*
 * Pairs a required talentId with a required talentLevel as a protobuf-net message;
 * SSendTalentInfoMsg332 and STalentLevelUpResultMsg334 carry lists of these as nested submessages.
 */
using System;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "TalentInfo")]
	public class TalentInfo : global::ProtoBuf.IExtensible
	{
		private int _talentId;

		private int _talentLevel;

		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Both fields are always written, so a level of zero or a negative id is sent explicitly,
		/// the latter as a ten-byte varint.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "talentId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int talentId
		{
			get
			{
				return this._talentId;
			}
			set
			{
				this._talentId = value;
			}
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "talentLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int talentLevel
		{
			get
			{
				return this._talentLevel;
			}
			set
			{
				this._talentLevel = value;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
