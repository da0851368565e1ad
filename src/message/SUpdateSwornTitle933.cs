/*
 * Wraps one required nested title object under tag 1, written as a length-delimited sub-message.
 * The property starts null until it is assigned or read, and unknown fields are kept in an
 * extension store.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"SUpdateSwornTitle933")]
	public partial class SUpdateSwornTitle933 : IExtensible
	{
		public SUpdateSwornTitle933() {}
		
		private global::message.TitleInfo _updateSwornTitle;
		[ProtoMember(1, IsRequired = true, Name = @"updateSwornTitle", DataFormat = DataFormat.Default)]
		public global::message.TitleInfo updateSwornTitle
		{
			get { return _updateSwornTitle; }
			set { _updateSwornTitle = value; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
