/*
 * Protobuf-net message wrapping one MarryEquipBox, the same type listed in SMarry_EquipBox2615,
 * under required tag 1.
 */
using System;
using ProtoBuf;

namespace message
{
	[Serializable, ProtoContract(Name=@"SMarryEquipBoxUpdate2616")]
	public class SMarryEquipBoxUpdate2616 : IExtensible
	{

		/// <summary>
		/// Starts null and has no initializer, so it must be assigned before serializing for tag 1
		/// to appear.
		/// </summary>
		private MarryEquipBox _marryEquipBox;
		[ProtoMember(1, IsRequired = true, Name=@"marryEquipBox", DataFormat = DataFormat.Default)]
		public MarryEquipBox marryEquipBox
		{
			get { return _marryEquipBox; }
			set { _marryEquipBox = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
