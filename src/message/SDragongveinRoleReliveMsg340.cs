/*
 * Carries a required reliveOrganId and an optional dieContinueTime as a protobuf-net message;
 * System.ComponentModel is imported only for the DefaultValue attribute on the second field.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "SDragongveinRoleReliveMsg340")]
	public class SDragongveinRoleReliveMsg340 : global::ProtoBuf.IExtensible
	{
		private int _reliveOrganId;

		private int _dieContinueTime;

		private global::ProtoBuf.IExtension extensionObject;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "reliveOrganId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int reliveOrganId
		{
			get
			{
				return this._reliveOrganId;
			}
			set
			{
				this._reliveOrganId = value;
			}
		}

		/// <summary>
		/// A zero dieContinueTime is left off the wire and an absent one reads back as zero, so
		/// zero and not sent look the same to the receiver.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "dieContinueTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int dieContinueTime
		{
			get
			{
				return this._dieContinueTime;
			}
			set
			{
				this._dieContinueTime = value;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
