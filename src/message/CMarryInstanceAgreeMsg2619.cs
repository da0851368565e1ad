/*
 * Protobuf-net message carrying one required bool, result, under tag 1; because it is required, it
 * is written whether true or false.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"CMarryInstanceAgreeMsg2619")]
	public class CMarryInstanceAgreeMsg2619 : IExtensible
	{
		private bool _result;
		[ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = DataFormat.Default)]
		public bool result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// Holds fields with unknown tags so they survive a read-and-write round trip.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
