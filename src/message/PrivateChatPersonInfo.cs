/*
 * Holds one person's summary for private chat as a protobuf-net message of twelve optional tags.
 * Every member has a DefaultValue, so protobuf-net writes only those that differ from it, and a
 * field missing on read keeps the initial value set here. SPrivateChatPersonMsg342 carries a list
 * of these.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "PrivateChatPersonInfo")]
	public class PrivateChatPersonInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The three string fields start as the empty string to match DefaultValue(""), so a
		/// missing name, headIcon or unionName reads back as empty rather than null.
		/// </summary>
		private string _name = "";

		private int _roleId;

		private int _sex;

		private string _headIcon = "";

		private int _career;

		private int _campId;

		private int _battlePower;

		private int _level;

		private int _peakLevel;

		private string _unionName = "";

		private int _powerRankLevel;

		private long _lastTime;

		private global::ProtoBuf.IExtension extensionObject;

		public PrivateChatPersonInfo()
		{
		}

		/// <summary>
		/// An empty name is skipped on write because it equals the default.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string name
		{
			get
			{
				return this._name;
			}
			set
			{
				this._name = value;
			}
		}

		/// <summary>
		/// Even roleId is optional here, unlike the required roleId of CPrivateChatInfoMsg343, so a
		/// zero id is never sent and an absent id reads as zero.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int roleId
		{
			get
			{
				return this._roleId;
			}
			set
			{
				this._roleId = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int sex
		{
			get
			{
				return this._sex;
			}
			set
			{
				this._sex = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "headIcon", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string headIcon
		{
			get
			{
				return this._headIcon;
			}
			set
			{
				this._headIcon = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int career
		{
			get
			{
				return this._career;
			}
			set
			{
				this._career = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "campId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int campId
		{
			get
			{
				return this._campId;
			}
			set
			{
				this._campId = value;
			}
		}

		/// <summary>
		/// Plain varint encoding, so negative values take ten bytes on the wire; the same applies
		/// to every int field in this class.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "battlePower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int battlePower
		{
			get
			{
				return this._battlePower;
			}
			set
			{
				this._battlePower = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int level
		{
			get
			{
				return this._level;
			}
			set
			{
				this._level = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "peakLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int peakLevel
		{
			get
			{
				return this._peakLevel;
			}
			set
			{
				this._peakLevel = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "unionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string unionName
		{
			get
			{
				return this._unionName;
			}
			set
			{
				this._unionName = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = "powerRankLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int powerRankLevel
		{
			get
			{
				return this._powerRankLevel;
			}
			set
			{
				this._powerRankLevel = value;
			}
		}

		/// <summary>
		/// Declared long, so it is written as a 64-bit varint; the default is given as 0L to match
		/// that type, and a zero lastTime is left off the wire.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0L), global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = "lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long lastTime
		{
			get
			{
				return this._lastTime;
			}
			set
			{
				this._lastTime = value;
			}
		}

		/// <summary>
		/// Stores fields with tags outside 1 to 12 in a lazily created buffer, so they are written
		/// back out when this object is serialized again.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
