/*
 * Protobuf-net contract with one required integer, dataid, as field 1.
 * SRewardZeroBuyItemResult2069 carries a dataid under the same tag and name.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="CRewardZeroBuyReturnItem2068")]
	public class CRewardZeroBuyReturnItem2068 : IExtensible
	{
		private int _dataid;
		private IExtension extensionObject;

		public CRewardZeroBuyReturnItem2068(){}

		/// <summary>
		/// Required, so it is written even when it is 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name="dataid", DataFormat = DataFormat.TwosComplement)]
		public int dataid
		{
			get { return this._dataid; }
			set { this._dataid = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
