/*
 * Carries a required succ flag, an optional leftPoint and two repeated nested lists of
 * TalentTypeInfo and TalentInfo, as a protobuf-net message. Its members overlap with
 * SSendTalentInfoMsg332, except that leftPoint is optional, the lists sit under tags 3 and 4, and
 * there is no washNum.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "STalentLevelUpResultMsg334")]
	public class STalentLevelUpResultMsg334 : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<TalentTypeInfo> _talentTypeInfo = new global::System.Collections.Generic.List<TalentTypeInfo>();

		private readonly global::System.Collections.Generic.List<TalentInfo> _talentInfo = new global::System.Collections.Generic.List<TalentInfo>();

		private bool _succ;

		private int _leftPoint;

		private global::ProtoBuf.IExtension extensionObject;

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
		/// Optional with DefaultValue(0): a leftPoint of zero is not sent, and a message without
		/// tag 2 reads as zero, so the two cases cannot be told apart.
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

		[global::ProtoBuf.ProtoMember(3, Name = "talentTypeInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<TalentTypeInfo> talentTypeInfo
		{
			get
			{
				return this._talentTypeInfo;
			}
		}

		/// <summary>
		/// The lists stay empty when their tags are absent, and nothing in this class ties their
		/// counts to succ.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, Name = "talentInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<TalentInfo> talentInfo
		{
			get
			{
				return this._talentInfo;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
