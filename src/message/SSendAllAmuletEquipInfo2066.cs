/*
 * Protobuf-net contract that wraps one repeated field of AmuletEquipDetailInfo messages. Each of
 * those elements carries its own nested skill list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="SSendAllAmuletEquipInfo2066")]
	public class SSendAllAmuletEquipInfo2066 : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// Readonly and never null. Decoded entries are appended in the order they appear on the
		/// wire.
		/// </summary>
		private readonly List<AmuletEquipDetailInfo> _detailInfo = new List<AmuletEquipDetailInfo>();

		public SSendAllAmuletEquipInfo2066(){}

		[ProtoMember(1, Name="detailInfo", DataFormat = DataFormat.Default)]
		public List<AmuletEquipDetailInfo> detailInfo
		{
			get { return this._detailInfo; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
