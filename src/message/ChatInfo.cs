/*
 * Describes one chat entry as a protobuf-net message with nine tags. sendId, content and sendTime
 * are required and always written, the other scalars are optional and skipped when they equal
 * their declared default, and params is a repeated string list. SPrivateChatInfoMsg344 holds a
 * list of these as nested messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = "ChatInfo")]
	public class ChatInfo : global::ProtoBuf.IExtensible
	{
		private readonly global::System.Collections.Generic.List<string> _params = new global::System.Collections.Generic.List<string>();

		/// <summary>
		/// Starts as the empty string to match its DefaultValue, so a message without tag 4 reads
		/// back as empty text rather than null; an empty url is also not written.
		/// </summary>
		private string _url = "";

		private int _sendId;

		/// <summary>
		/// Has no initializer, so content stays null until it is set or read from the wire.
		/// </summary>
		private string _content;

		private int _sendTime;

		private int _second;

		private int _showType;

		private int _headFrameId;

		private int _chatPopId;

		private global::ProtoBuf.IExtension extensionObject;

		public ChatInfo()
		{
		}

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = "sendId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int sendId
		{
			get
			{
				return this._sendId;
			}
			set
			{
				this._sendId = value;
			}
		}

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = "content", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string content
		{
			get
			{
				return this._content;
			}
			set
			{
				this._content = value;
			}
		}

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = "sendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int sendTime
		{
			get
			{
				return this._sendTime;
			}
			set
			{
				this._sendTime = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(""), global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "url", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string url
		{
			get
			{
				return this._url;
			}
			set
			{
				this._url = value;
			}
		}

		/// <summary>
		/// With DefaultValue(0) a zero is omitted when writing, so the receiver cannot tell a sent
		/// zero from an absent field; the same holds for showType, headFrameId and chatPopId.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "second", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int second
		{
			get
			{
				return this._second;
			}
			set
			{
				this._second = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "showType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int showType
		{
			get
			{
				return this._showType;
			}
			set
			{
				this._showType = value;
			}
		}

		/// <summary>
		/// Escaped with @ because params is a C# keyword, while the wire name stays params;
		/// get-only, so callers add to the list instead of assigning a new one.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, Name = "params", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<string> @params
		{
			get
			{
				return this._params;
			}
		}

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "headFrameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int headFrameId
		{
			get
			{
				return this._headFrameId;
			}
			set
			{
				this._headFrameId = value;
			}
		}

		[global::System.ComponentModel.DefaultValue(0), global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "chatPopId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int chatPopId
		{
			get
			{
				return this._chatPopId;
			}
			set
			{
				this._chatPopId = value;
			}
		}

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
