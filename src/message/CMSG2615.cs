/*
 * Defines a protobuf-net contract whose single repeated field, tag 1, holds MarryEquipBox entries,
 * each carrying two required integer ids and an optional bool under tags 1 to 3. The outer list is
 * getter-only, so the serializer fills the list created at construction instead of replacing it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message {
	[Serializable, ProtoContract(Name=@"SMarry_EquipBox2615")]
	public class SMarry_EquipBox2615 : IExtensible
	{
		
		/// <summary>
		/// Starts empty and is never null, so an absent tag 1 deserializes to an empty list, and a
		/// fresh message serializes with no entries.
		/// </summary>
		private readonly List<MarryEquipBox> _marryEquipBox = new List<MarryEquipBox>();
		[ProtoMember(1, Name=@"marryEquipBox", DataFormat = DataFormat.Default)]
		public List<MarryEquipBox> marryEquipBox
		{
			get { return _marryEquipBox; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


	[Serializable, ProtoContract(Name=@"MarryEquipBox")]
	public class MarryEquipBox : IExtensible
	{
	
		private int _marryEquipId;
		[ProtoMember(1, IsRequired = true, Name=@"marryEquipId", DataFormat = DataFormat.TwosComplement)]
		public int marryEquipId
		{
			get { return _marryEquipId; }
			set { _marryEquipId = value; }
		}
	
		private int _marryEquipStrengthenId;
		[ProtoMember(2, IsRequired = true, Name=@"marryEquipStrengthenId", DataFormat = DataFormat.TwosComplement)]
		public int marryEquipStrengthenId
		{
			get { return _marryEquipStrengthenId; }
			set { _marryEquipStrengthenId = value; }
		}
	
		/// <summary>
		/// Optional with default false, so false is left off the wire and a missing tag 3 reads
		/// back as false.
		/// </summary>
		private bool _advanceState = default(bool);
		[ProtoMember(3, IsRequired = false, Name=@"advanceState", DataFormat = DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool advanceState
		{
			get { return _advanceState; }
			set { _advanceState = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
