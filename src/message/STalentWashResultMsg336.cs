/*
 * Carries a required succ flag and optional leftPoint and washNum integers as a protobuf-net
 * message under tags 1 to 3.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "STalentWashResultMsg336")]
	public class STalentWashResultMsg336 : global::ProtoBuf.IExtensible
	{
		private bool _succ;

		private int _leftPoint;

		private int _washNum;

		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Required bool, so false is written as a varint 0 instead of being omitted.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "succ", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool succ
		{
			get
			{
				return this._succ;
			}
			set
			{
				this._succ = value;
			}
		}

		/// <summary>
		/// leftPoint and washNum are both skipped on write when zero and read back as zero when
		/// absent; washNum is required in SSendTalentInfoMsg332 but optional here.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "leftPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "washNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
