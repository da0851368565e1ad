/*
 * Protobuf-net contract with two required integers, psId and lv. PolyspiritInfo uses the same two
 * names but under different tag numbers.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="CReqPolyspiritMsg2202")]
	public class CReqPolyspiritMsg2202 : IExtensible
	{
		private int _psId;
		private int _lv;
		private IExtension extensionObject;

		public CReqPolyspiritMsg2202(){}

		[ProtoMember(1, IsRequired = true, Name="psId", DataFormat = DataFormat.TwosComplement)]
		public int psId
		{
			get { return this._psId; }
			set { this._psId = value; }
		}

		/// <summary>
		/// Because it is required, lv is written even when it is 0. The optional lv of
		/// PolyspiritInfo is dropped at 0.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name="lv", DataFormat = DataFormat.TwosComplement)]
		public int lv
		{
			get { return this._lv; }
			set { this._lv = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
