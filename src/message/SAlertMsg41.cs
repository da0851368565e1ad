/*
 * Protobuf-net contract with a required nested TxtDataMsg, an optional isSpecial flag and an
 * optional integer type.
 */
using System;
using ProtoBuf;
using System.ComponentModel;

namespace message {
	[Serializable, ProtoContract(Name=@"SAlertMsg41")]
	public class SAlertMsg41 : IExtensible {
		/// <summary>
		/// The nested text message has no initializer, so it stays null until assigned even though
		/// it is marked required.
		/// </summary>
		private TxtDataMsg _txtData;
		[ProtoMember(1, IsRequired = true, Name=@"txtData", DataFormat = DataFormat.Default)]
		public TxtDataMsg txtData {
			get { return _txtData; }
			set { _txtData = value; }
		}
		private bool _isSpecial = default(bool);
		[ProtoMember(2, IsRequired = false, Name=@"isSpecial", DataFormat = DataFormat.Default)]
		[DefaultValue(default(bool))]
		public bool isSpecial {
			get { return _isSpecial; }
			set { _isSpecial = value; }
		}
		/// <summary>
		/// A type of zero matches the DefaultValue and is omitted, so to a reader a zero and an
		/// absent field are the same.
		/// </summary>
		private int _type = default(int);
		[ProtoMember(3, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int type {
			get { return _type; }
			set { _type = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
