/*
 * Carries two repeated integer lists, talentId and talentLv, under tags 1 and 2; the class does
 * not tie their lengths together, so any pairing between them is left to the code that fills them.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "CTalentLevelUpMsg333")]
	public class CTalentLevelUpMsg333 : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;

		/// <summary>
		/// Readonly and created up front, so the list is never null; protobuf-net adds decoded
		/// items to it instead of replacing it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _talentId = new global::System.Collections.Generic.List<int>();

		private readonly global::System.Collections.Generic.List<int> _talentLv = new global::System.Collections.Generic.List<int>();

		/// <summary>
		/// Not packed, so each element is written with its own tag; an empty list writes nothing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name = "talentId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> talentId
		{
			get
			{
				return this._talentId;
			}
		}

		[global::ProtoBuf.ProtoMember(2, Name = "talentLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> talentLv
		{
			get
			{
				return this._talentLv;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
