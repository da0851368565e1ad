/*
 * Carries a required integer step and an optional integer countdown as a protobuf-net contract,
 * with an extension store for unknown fields.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"SBroadCastSwornStep927")]
	public partial class SBroadCastSwornStep927 : IExtensible
	{
		public SBroadCastSwornStep927() {}
		
		private int _swornStep;
		[ProtoMember(1, IsRequired = true, Name = @"swornStep", DataFormat = DataFormat.TwosComplement)]
		public int swornStep
		{
			get { return _swornStep; }
			set { _swornStep = value; }
		}
		/// <summary>
		/// Omitted from the output when zero, so a reader cannot tell a zero countdown from one
		/// that was never sent.
		/// </summary>
		private int _countDown = default(int);
		[ProtoMember(2, IsRequired = false, Name = @"countDown", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int countDown
		{
			get { return _countDown; }
			set { _countDown = value; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
