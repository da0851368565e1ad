/*
 * Protobuf-net message with two required fields: an integer equipment-box id under tag 1 and the
 * oneKeyStrengthen flag under tag 2.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"CMarryEquipBoxStrengthen2617")]
	public class CMarryEquipBoxStrengthen2617 : IExtensible
	{
		private int _marryEquipId;
		[ProtoMember(1, IsRequired = true, Name=@"marryEquipId", DataFormat = DataFormat.TwosComplement)]
		public int marryEquipId
		{
			get { return _marryEquipId; }
			set { _marryEquipId = value; }
		}
	
		/// <summary>
		/// Required, so the flag is written even when false, unlike the optional bools elsewhere in
		/// this namespace.
		/// </summary>
		private bool _oneKeyStrengthen;
		[ProtoMember(2, IsRequired = true, Name=@"oneKeyStrengthen", DataFormat = DataFormat.Default)]
		public bool oneKeyStrengthen
		{
			get { return _oneKeyStrengthen; }
			set { _oneKeyStrengthen = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
