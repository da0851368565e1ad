/*
 * Wraps a single required bool in field 1. Because the field is required, a false value is still
 * written rather than left out, and unknown fields go to the extension object.
 */
namespace message
{
	using System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name="BMemberAgreeExploreResultMsg95")]
	public partial class BMemberAgreeExploreResultMsg95 : global::ProtoBuf.IExtensible
	{
		
		private bool _agree;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name="agree", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool agree
		{
			get { return _agree; }
			set { _agree = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
