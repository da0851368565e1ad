/*
 * Protobuf-net contract for one entry of the info list in SSendPolyspiritInfoMsg2201. It holds
 * required id and psId integers and an optional lv.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="PolyspiritInfo")]
	public class PolyspiritInfo : IExtensible
	{
		private int _id;
		private int _psId;
		private int _lv;
		private IExtension extensionObject;

		public PolyspiritInfo(){}

		[ProtoMember(1, IsRequired = true, Name="id", DataFormat = DataFormat.TwosComplement)]
		public int id
		{
			get { return this._id; }
			set { this._id = value; }
		}

		[ProtoMember(2, IsRequired = true, Name="psId", DataFormat = DataFormat.TwosComplement)]
		public int psId
		{
			get { return this._psId; }
			set { this._psId = value; }
		}

		/// <summary>
		/// Optional with a default of 0, so an entry whose lv is 0 is sent without field 3. It
		/// still decodes as 0 because the backing field starts at 0.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name="lv", DataFormat = DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValueAttribute(default(int))]
		public int lv
		{
			get { return this._lv; }
			set { this._lv = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
