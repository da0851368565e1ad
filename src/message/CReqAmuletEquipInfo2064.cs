/*
 * Protobuf-net contract that carries one required equip integer as field 1.
 * SRspAmuletEquipInfo2065 and AmuletEquipDetailInfo use the same tag and name for their equip
 * field.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="CReqAmuletEquipInfo2064")]
	public class CReqAmuletEquipInfo2064 : IExtensible
	{
		private int _equip;
		private IExtension extensionObject;

		public CReqAmuletEquipInfo2064(){}

		[ProtoMember(1, IsRequired = true, Name="equip", DataFormat = DataFormat.TwosComplement)]
		public int equip
		{
			get { return this._equip; }
			set { this._equip = value; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
