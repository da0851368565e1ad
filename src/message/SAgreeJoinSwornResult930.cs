/*
 * Wraps a single required integer result code under tag 1, which is always written even when zero,
 * plus an extension store that keeps unknown fields met while reading.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"SAgreeJoinSwornResult930")]
	public partial class SAgreeJoinSwornResult930 : IExtensible
	{
		public SAgreeJoinSwornResult930() {}
		
		private int _resultCode;
		[ProtoMember(1, IsRequired = true, Name = @"resultCode", DataFormat = DataFormat.TwosComplement)]
		public int resultCode
		{
			get { return _resultCode; }
			set { _resultCode = value; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
