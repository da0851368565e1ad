/*
 * Pairs a required type with a required usedPoint as a protobuf-net message; SSendTalentInfoMsg332
 * and STalentLevelUpResultMsg334 hold lists of these next to their TalentInfo lists.
 */
using System;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "TalentTypeInfo")]
	public class TalentTypeInfo : global::ProtoBuf.IExtensible
	{
		private int _type;

		private int _usedPoint;

		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int type
		{
			get
			{
				return this._type;
			}
			set
			{
				this._type = value;
			}
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "usedPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int usedPoint
		{
			get
			{
				return this._usedPoint;
			}
			set
			{
				this._usedPoint = value;
			}
		}

		/// <summary>
		/// Keeps unknown tags read from the wire in a lazily created store, so re-serializing this
		/// object writes them back out.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
