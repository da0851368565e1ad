/*
 * Declares protobuf-net data contracts for numbered messages 1102 through 1120, plus the row types
 * ItemPair, DemonTowerListItem and PeakRankInfo. The messages cover pet experience, rebirth,
 * fusion, culture and star-up; pet panel activation; the demon tower list; cancelling idle play;
 * dungeon box counts; and peak ranking and awards. The classes hold only data: each property reads
 * and writes one private field, and each ProtoMember attribute fixes that field's wire tag and
 * encoding. Result and list messages nest other contracts, such as GhostPetSpecificInfo,
 * GhostPetProperty and PeakRankInfo, as length-prefixed sub-messages. Every class also keeps any
 * unknown fields it reads, so it can write them back when it is serialized again.
 */
namespace message
{
    
	///<summary>
	///精灵经验喂养请求
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"SGhostPetAddExp1102")]
    public class SGhostPetAddExp1102 : ProtoBuf.IExtensible
    {
		/// <summary>
		/// Every member here is marked IsRequired, so all three are always written, even when a
		/// value is zero or empty.
		/// </summary>
		private string _petId;
		private int _addExpNum;
		private int _afterLevel;
		private ProtoBuf.IExtension extensionObject;
		public SGhostPetAddExp1102() {}
        

		/// <summary>
		/// On the wire, fields are found by tag number, not by name. Renumbering or reusing tag 1
		/// breaks both old and new readers. The string goes out as key byte 10, which is
		/// (1&lt;&lt;3)|2 for a length-delimited field, then its UTF-8 length and bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"petId", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public string petId
		{ 
			get{ return _petId; }
			set{ _petId = value; }
		}

		/// <summary>
		/// TwosComplement is a plain varint. For example, 300 is written as key 0x10, which is
		/// (2&lt;&lt;3)|0, followed by 0xAC 0x02. A negative int sign-extends to 64 bits, so -1
		/// takes ten value bytes.
		/// </summary>
		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"addExpNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int addExpNum
		{ 
			get{ return _addExpNum; }
			set{ _addExpNum = value; }
		}

		/// <summary>
		/// Tag 3 uses key byte 0x18. Because the field is required, a level of 0 is still sent
		/// explicitly, unlike the optional ints later in this file.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"afterLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int afterLevel
		{ 
			get{ return _afterLevel; }
			set{ _afterLevel = value; }
		}
    
    #region IExtensible
    /// <summary>
    /// protobuf-net calls this explicit interface method to hold fields whose tags this class does
    /// not declare. With createIfMissing true, the helper allocates storage into extensionObject on
    /// first use; with false, it returns whatever is stored, possibly null. Keeping that storage
    /// lets a message read from a newer peer be written out again without losing those fields.
    /// </summary>
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///精灵转生
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"CGhostReborn1103")]
    public class CGhostReborn1103 : ProtoBuf.IExtensible
    {
		private string _petId;
		private ProtoBuf.IExtension extensionObject;
		public CGhostReborn1103() {}
        

		/// <summary>
		/// The message body is only this one required tag, so an empty or null petId is the only
		/// way it can vary in length.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"petId", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public string petId
		{ 
			get{ return _petId; }
			set{ _petId = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///精灵转生结果
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"SGhostPetRebornResult1104")]
    public class SGhostPetRebornResult1104 : ProtoBuf.IExtensible
    {
		private int _resultCode;
		/// <summary>
		/// Starts as null and is optional, so a reply that omits tag 2 leaves specInfo null;
		/// callers must null-check it before reading the pet details.
		/// </summary>
		private GhostPetSpecificInfo _specInfo = null;
		private ProtoBuf.IExtension extensionObject;
		public SGhostPetRebornResult1104() {}
        

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"resultCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int resultCode
		{ 
			get{ return _resultCode; }
			set{ _resultCode = value; }
		}

		/// <summary>
		/// Because DefaultValue is null and IsRequired is false, a null specInfo is simply not
		/// written. When present, it is encoded as a length-prefixed nested GhostPetSpecificInfo
		/// message.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(GhostPetSpecificInfo))]
		[ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"specInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public GhostPetSpecificInfo specInfo
		{ 
			get{ return _specInfo; }
			set{ _specInfo = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	/// <summary>
	/// 精灵融合
	/// </summary>
	[System.Serializable]
	[ProtoBuf.ProtoContract(Name = @"CGhostPetFuse1105")]
	public class CGhostPetFuse1105 : ProtoBuf.IExtensible
	{
		private string _petId;
		/// <summary>
		/// The list is created once and is readonly, so fusePetIdList is never null. An empty list
		/// means no ids were sent.
		/// </summary>
		private readonly System.Collections.Generic.List<string> _fusePetIdList = new System.Collections.Generic.List<string>();
		private ProtoBuf.IExtension extensionObject;
		public CGhostPetFuse1105() { }

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"petId", DataFormat = ProtoBuf.DataFormat.Default)]

		public string petId
		{
			get { return _petId; }
			set { _petId = value; }
		}

		/// <summary>
		/// A repeated field with no packing: each string is written as its own tag-2 entry, so
		/// three ids produce three separate key-length-bytes groups. An empty list writes nothing
		/// at all.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name = @"fusePetIdList", DataFormat = ProtoBuf.DataFormat.Default)]

		public System.Collections.Generic.List<string> fusePetIdList
		{
			// There is no setter, so the deserializer adds decoded ids into this existing list,
			// and callers add items instead of assigning a new list. Reusing one instance for a
			// second deserialize appends to the entries already there.
			get { return _fusePetIdList; }
		}

		#region IExtensible

		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) =>
			ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

		#endregion
	}

	///<summary>
	///物品对
	///</summary>
	[System.Serializable]
	[ProtoBuf.ProtoContract(Name = @"ItemPair")]
	public class ItemPair : ProtoBuf.IExtensible
	{
		/// <summary>
		/// Both fields are required varints, so a pair always costs at least four bytes: two
		/// one-byte keys and two value bytes, even when both values are 0.
		/// </summary>
		private int _itemId;
		private int _itemNum;
		private ProtoBuf.IExtension extensionObject;
		public ItemPair() { }


		[ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"itemId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]

		public int itemId
		{
			get { return _itemId; }
			set { _itemId = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"itemNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]

		public int itemNum
		{
			get { return _itemNum; }
			set { _itemNum = value; }
		}

		#region IExtensible

		/// <summary>
		/// Unknown-field storage, implemented the same way as in the classes above.
		/// </summary>
		ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) =>
			  ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);

		#endregion
	}



	///<summary>
	///精灵融合
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"SGhostPetFuseResult1106")]
	public class SGhostPetFuseResult1106 : ProtoBuf.IExtensible
    {
		/// <summary>
		/// The fields are declared in a different order from their tags. protobuf-net writes
		/// members in tag order (1 through 5), so declaration order has no effect on the wire.
		/// </summary>
		private int _resultCode;
		private string _fusePetId;
		private int _afterFuseExpNum;
		private GhostPetSpecificInfo _ghostPetSpecificInfo = null;
		private ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Holds tag 4. Like the other readonly lists, it is never null and is filled by appending
		/// during deserialization.
		/// </summary>
		private readonly System.Collections.Generic.List<string> _beFusedPetId = new System.Collections.Generic.List<string>();
		public SGhostPetFuseResult1106() {}
        

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"resultCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int resultCode
		{ 
			get{ return _resultCode; }
			set{ _resultCode = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"fusePetId", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public string fusePetId
		{ 
			get{ return _fusePetId; }
			set{ _fusePetId = value; }
		}

		/// <summary>
		/// An afterFuseExpNum of 0 matches the declared default and is left off the wire. A reader
		/// therefore cannot tell a real 0 from an absent value: both leave the field at 0.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"afterFuseExpNum", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int afterFuseExpNum
		{ 
			get{ return _afterFuseExpNum; }
			set{ _afterFuseExpNum = value; }
		}

		[ProtoBuf.ProtoMember(4, Name=@"beFusedPetId", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public System.Collections.Generic.List<string> beFusedPetId
		{
			get{ return _beFusedPetId; }
		}

		/// <summary>
		/// Optional nested message at tag 5, and null by default. Code reading the fuse result must
		/// allow for it being absent.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(GhostPetSpecificInfo))]
		[ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ghostPetSpecificInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public GhostPetSpecificInfo ghostPetSpecificInfo
		{ 
			get{ return _ghostPetSpecificInfo; }
			set{ _ghostPetSpecificInfo = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///精灵培养
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"CGhostPetCulTure1107")]
    public class CGhostPetCulTure1107 : ProtoBuf.IExtensible
    {
		private string _petId;
		/// <summary>
		/// Defaults to false, which is also the value left when tag 2 is missing from the input.
		/// </summary>
		private bool _isAuto;
		private ProtoBuf.IExtension extensionObject;
		public CGhostPetCulTure1107() {}
        

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"petId", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public string petId
		{ 
			get{ return _petId; }
			set{ _petId = value; }
		}

		/// <summary>
		/// A false isAuto is not sent. A true one costs two bytes: key 0x10 and the varint 1.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(bool))]
		[ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isAuto", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public bool isAuto
		{ 
			get{ return _isAuto; }
			set{ _isAuto = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///精灵培养结果
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"SGhostPetCulTureResult1108")]
	public class SGhostPetCulTureResult1108 : ProtoBuf.IExtensible
    {
		private int _resultCode;
		private string _beCulturePetId;
		private bool _isSuccess;
		private int _battlePower;
		private ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Each GhostPetProperty is a separate length-prefixed sub-message under tag 5, read back
		/// in the order it was written.
		/// </summary>
		private readonly System.Collections.Generic.List<GhostPetProperty> _newProperties = new System.Collections.Generic.List<GhostPetProperty>();
		public SGhostPetCulTureResult1108() {}
        

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"resultCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int resultCode
		{ 
			get{ return _resultCode; }
			set{ _resultCode = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"beCulturePetId", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public string beCulturePetId
		{ 
			get{ return _beCulturePetId; }
			set{ _beCulturePetId = value; }
		}

		/// <summary>
		/// Optional bool at tag 3: a missing field and an explicit false both read back as false.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(bool))]
		[ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"isSuccess", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public bool isSuccess
		{ 
			get{ return _isSuccess; }
			set{ _isSuccess = value; }
		}

		/// <summary>
		/// The battlePower value 0 is omitted on the wire, so a reply carrying no power reads back
		/// the same as one carrying 0.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"battlePower", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int battlePower
		{ 
			get{ return _battlePower; }
			set{ _battlePower = value; }
		}

		[ProtoBuf.ProtoMember(5, Name=@"newProperties", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public System.Collections.Generic.List<GhostPetProperty> newProperties
		{
			// Get-only, like the other list properties: fill it with Add, since it cannot be
			// replaced.
			get{ return _newProperties; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///精灵升星
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"CGhostPetBreach1109")]
    public class CGhostPetBreach1109 : ProtoBuf.IExtensible
    {
		private string _petId;
		private ProtoBuf.IExtension extensionObject;
		public CGhostPetBreach1109() {}
        

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"petId", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public string petId
		{ 
			get{ return _petId; }
			set{ _petId = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///精灵升星结果
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"SGhostPetBreachResult1110")]
    public class SGhostPetBreachResult1110 : ProtoBuf.IExtensible
    {
		private int _resultCode;
		/// <summary>
		/// Null unless the sender includes tag 2, because the DefaultValue of null suppresses
		/// writing it.
		/// </summary>
		private GhostPetSpecificInfo _ghostPetSpecInfo = null;
		private ProtoBuf.IExtension extensionObject;
		public SGhostPetBreachResult1110() {}
        

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"resultCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int resultCode
		{ 
			get{ return _resultCode; }
			set{ _resultCode = value; }
		}

		[global::System.ComponentModel.DefaultValue(default(GhostPetSpecificInfo))]
		[ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ghostPetSpecInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public GhostPetSpecificInfo ghostPetSpecInfo
		{ 
			// A caller that only checks resultCode should still guard against a null value here.
			get{ return _ghostPetSpecInfo; }
			set{ _ghostPetSpecInfo = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///当精灵界面打开或者精灵获取到的时候 激活精灵面版
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"CActivationGhostPet1111")]
    public class CActivationGhostPet1111 : ProtoBuf.IExtensible
    {
		private int _modeId;
		private ProtoBuf.IExtension extensionObject;
		public CActivationGhostPet1111() {}
        

		/// <summary>
		/// A required varint at tag 1: key 0x08 and then the modeId value bytes are always present.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"modeId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int modeId
		{ 
			get{ return _modeId; }
			set{ _modeId = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///当精灵界面打开或者精灵获取到的时候 激活精灵面版 结果
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"SActivationGhostPetRsult1112")]
    public class SActivationGhostPetRsult1112 : ProtoBuf.IExtensible
    {
		private int _resultCode;
		/// <summary>
		/// Unlike the other result messages in this file, which carry GhostPetSpecificInfo, this
		/// field is typed GhostPetSimpleInfo. It is optional and null by default.
		/// </summary>
		private GhostPetSimpleInfo _specificInfo = null;
		private bool _openNewGhostPetUi;
		private ProtoBuf.IExtension extensionObject;
		public SActivationGhostPetRsult1112() {}
        

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"resultCode", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int resultCode
		{ 
			get{ return _resultCode; }
			set{ _resultCode = value; }
		}

		[global::System.ComponentModel.DefaultValue(default(GhostPetSimpleInfo))]
		[ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"specificInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public GhostPetSimpleInfo specificInfo
		{ 
			get{ return _specificInfo; }
			set{ _specificInfo = value; }
		}

		[global::System.ComponentModel.DefaultValue(default(bool))]
		[ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"openNewGhostPetUi", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public bool openNewGhostPetUi
		{ 
			// Tag 3 is only written when true, so a reader that finds it missing treats it as
			// false.
			get{ return _openNewGhostPetUi; }
			set{ _openNewGhostPetUi = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///请求变魔塔界面数据
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"CDemonTowerList1113")]
    public class CDemonTowerList1113 : ProtoBuf.IExtensible
    {
		/// <summary>
		/// No members, so an instance serializes to zero bytes unless extension data was captured
		/// on an earlier read.
		/// </summary>
		private ProtoBuf.IExtension extensionObject;
		public CDemonTowerList1113() {}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///变魔塔信息项
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"DemonTowerListItem")]
    public class DemonTowerListItem : ProtoBuf.IExtensible
    {
		/// <summary>
		/// demonTowerId is required, so every row carries it; curMaxWarFlag below is optional.
		/// </summary>
		private int _demonTowerId;
		private int _curMaxWarFlag;
		private ProtoBuf.IExtension extensionObject;
		public DemonTowerListItem() {}
        

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"demonTowerId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int demonTowerId
		{ 
			get{ return _demonTowerId; }
			set{ _demonTowerId = value; }
		}

		/// <summary>
		/// A curMaxWarFlag of 0 is not written. A row holding only an id therefore encodes as two
		/// bytes for an id below 128.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"curMaxWarFlag", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int curMaxWarFlag
		{ 
			get{ return _curMaxWarFlag; }
			set{ _curMaxWarFlag = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///返回变魔塔界面数据
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"SDemonTowerList1114")]
	public class SDemonTowerList1114 : ProtoBuf.IExtensible
    {
		private int _curDayExp;
		private ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Declared after curDayExp but mapped to tag 1, so the tower rows are written before the
		/// day value.
		/// </summary>
		private readonly System.Collections.Generic.List<DemonTowerListItem> _items = new System.Collections.Generic.List<DemonTowerListItem>();
		public SDemonTowerList1114() {}
        

		[ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public System.Collections.Generic.List<DemonTowerListItem> items
		{
			// Each DemonTowerListItem is written as its own tag-1 sub-message. An empty list sends
			// nothing, and the reader then sees an empty list, not null.
			get{ return _items; }
		}

		[global::System.ComponentModel.DefaultValue(default(int))]
		[ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"curDayExp", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int curDayExp
		{ 
			// Optional: a curDayExp of 0 is omitted, and a reply without tag 2 leaves the value at
			// 0.
			get{ return _curDayExp; }
			set{ _curDayExp = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///玩家取消挂机
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"CRoleCancelRechargeMsg1115")]
    public class CRoleCancelRechargeMsg1115 : ProtoBuf.IExtensible
    {
		private int _roleId;
		private ProtoBuf.IExtension extensionObject;
		public CRoleCancelRechargeMsg1115() {}
        

		/// <summary>
		/// The field is a signed 32-bit int, so a roleId above int.MaxValue cannot be carried
		/// without changing both the type and the peers that read it.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int roleId
		{ 
			get{ return _roleId; }
			set{ _roleId = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///更新副本宝箱数量通知
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"SUpdateDungeonBoxNumMsg1116")]
    public class SUpdateDungeonBoxNumMsg1116 : ProtoBuf.IExtensible
    {
		private int _num;
		private ProtoBuf.IExtension extensionObject;
		public SUpdateDungeonBoxNumMsg1116() {}
        

		/// <summary>
		/// num is required, so a count of 0 is still sent explicitly, as key 0x08 followed by 0x00.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"num", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int num
		{ 
			get{ return _num; }
			set{ _num = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///巅峰冠军激活信息
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"SPeakFunctionInfoMsg1117")]
    public class SPeakFunctionInfoMsg1117 : ProtoBuf.IExtensible
    {
		/// <summary>
		/// Fields for tags 1 to 10 are all required and always written; tags 11 to 15 are optional
		/// and skipped when they hold their default.
		/// </summary>
		private int _openDays;
		private int _currServerLevel;
		private int _currExpSpeed;
		/// <summary>
		/// The three long time fields use 64-bit varints. Their units are not defined here, so both
		/// sides must agree on them outside this contract.
		/// </summary>
		private long _closeTime;
		private int _openState;
		private int _fullLevelState;
		private int _rankState;
		private long _peakOpenTime;
		private int _rankButtonShowState;
		private long _rankCloseTime;
		private bool _peakFunctionIsOpen;
		/// <summary>
		/// Starts as an empty string to match DefaultValue(""). That way an omitted tag 12 and an
		/// explicitly empty name read back identically, rather than one of them being null.
		/// </summary>
		private string _topLevelName = "";
		private int _topLevel;
		private int _topExpSpeed;
		private int _topPeakLevel;
		private ProtoBuf.IExtension extensionObject;
		public SPeakFunctionInfoMsg1117() {}
        

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"openDays", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int openDays
		{ 
			get{ return _openDays; }
			set{ _openDays = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currServerLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int currServerLevel
		{ 
			get{ return _currServerLevel; }
			set{ _currServerLevel = value; }
		}

		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currExpSpeed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int currExpSpeed
		{ 
			get{ return _currExpSpeed; }
			set{ _currExpSpeed = value; }
		}

		/// <summary>
		/// A long varint takes up to ten bytes. For example, a value around 1.7e12 needs six bytes
		/// after the key.
		/// </summary>
		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"closeTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public long closeTime
		{ 
			get{ return _closeTime; }
			set{ _closeTime = value; }
		}

		[ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"openState", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int openState
		{ 
			get{ return _openState; }
			set{ _openState = value; }
		}

		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"fullLevelState", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int fullLevelState
		{ 
			get{ return _fullLevelState; }
			set{ _fullLevelState = value; }
		}

		[ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"rankState", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int rankState
		{ 
			get{ return _rankState; }
			set{ _rankState = value; }
		}

		[ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"peakOpenTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public long peakOpenTime
		{ 
			get{ return _peakOpenTime; }
			set{ _peakOpenTime = value; }
		}

		[ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"rankButtonShowState", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int rankButtonShowState
		{ 
			get{ return _rankButtonShowState; }
			set{ _rankButtonShowState = value; }
		}

		[ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"rankCloseTime", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public long rankCloseTime
		{ 
			get{ return _rankCloseTime; }
			set{ _rankCloseTime = value; }
		}

		/// <summary>
		/// A false peakFunctionIsOpen is not written, and readers fall back to false when tag 11 is
		/// missing.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(bool))]
		[ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"peakFunctionIsOpen", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public bool peakFunctionIsOpen
		{ 
			get{ return _peakFunctionIsOpen; }
			set{ _peakFunctionIsOpen = value; }
		}

		/// <summary>
		/// A name equal to "" is skipped on write. Assigning null is not the same as the default
		/// and is left to the serializer's handling of null strings.
		/// </summary>
		[global::System.ComponentModel.DefaultValue("")]
		[ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"topLevelName", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public string topLevelName
		{ 
			get{ return _topLevelName; }
			set{ _topLevelName = value; }
		}

		[global::System.ComponentModel.DefaultValue(default(int))]
		[ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"topLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int topLevel
		{ 
			get{ return _topLevel; }
			set{ _topLevel = value; }
		}

		[global::System.ComponentModel.DefaultValue(default(int))]
		[ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"topExpSpeed", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int topExpSpeed
		{ 
			get{ return _topExpSpeed; }
			set{ _topExpSpeed = value; }
		}

		/// <summary>
		/// Tag 15 is the last tag whose key fits in one byte, (15&lt;&lt;3)|0 = 120. A sixteenth
		/// member would need a two-byte key.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"topPeakLevel", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int topPeakLevel
		{ 
			get{ return _topPeakLevel; }
			set{ _topPeakLevel = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///巅峰5级人数统计
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"SPeakRankInfoMsg1118")]
    public class SPeakRankInfoMsg1118 : ProtoBuf.IExtensible
    {
		/// <summary>
		/// fullLevelCount is a separate required count, and nothing here ties it to
		/// fiveRankInfo.Count. The two values can differ.
		/// </summary>
		private int _fullLevelCount;
		private ProtoBuf.IExtension extensionObject;
		private readonly System.Collections.Generic.List<PeakRankInfo> _fiveRankInfo = new System.Collections.Generic.List<PeakRankInfo>();
		public SPeakRankInfoMsg1118() {}
        

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"fullLevelCount", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int fullLevelCount
		{ 
			get{ return _fullLevelCount; }
			set{ _fullLevelCount = value; }
		}

		/// <summary>
		/// Each PeakRankInfo row is a length-prefixed sub-message under tag 2, kept in the order it
		/// was written.
		/// </summary>
		[ProtoBuf.ProtoMember(2, Name=@"fiveRankInfo", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public System.Collections.Generic.List<PeakRankInfo> fiveRankInfo
		{
			// Read-only reference: deserialization appends rows into this instance rather than
			// replacing it.
			get{ return _fiveRankInfo; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///巅峰5级列表信息
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"PeakRankInfo")]
    public class PeakRankInfo : ProtoBuf.IExtensible
    {
		private int _index;
		private int _roleid;
		private string _roleName;
		private int _roleHead;
		private long _time;
		private int _career;
		private ProtoBuf.IExtension extensionObject;
		public PeakRankInfo() {}
        

		/// <summary>
		/// index is carried as its own required field, so any order meaning comes from its value
		/// and not only from the row's position in the list.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int index
		{ 
			get{ return _index; }
			set{ _index = value; }
		}

		[ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int roleid
		{ 
			get{ return _roleid; }
			set{ _roleid = value; }
		}

		/// <summary>
		/// roleName is required and has no initializer, unlike the roleName in
		/// SPeakFunctionOpenMsg1119, so a new instance starts with it null.
		/// </summary>
		[ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"roleName", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public string roleName
		{ 
			get{ return _roleName; }
			set{ _roleName = value; }
		}

		[ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"roleHead", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int roleHead
		{ 
			get{ return _roleHead; }
			set{ _roleHead = value; }
		}

		/// <summary>
		/// The only optional member of this row. A time of 0 is omitted and reads back as 0.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(long))]
		[ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"time", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public long time
		{ 
			get{ return _time; }
			set{ _time = value; }
		}

		/// <summary>
		/// Tag 6 is required, so career is always sent, even though it is declared after the
		/// optional time field.
		/// </summary>
		[ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"career", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int career
		{ 
			get{ return _career; }
			set{ _career = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///巅峰5级开启信息
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"SPeakFunctionOpenMsg1119")]
    public class SPeakFunctionOpenMsg1119 : ProtoBuf.IExtensible
    {
		private int _type;
		private int _roleid;
		/// <summary>
		/// Initialized to "" to match its DefaultValue, so an absent tag 3 reads back as an empty
		/// string.
		/// </summary>
		private string _roleName = "";
		private ProtoBuf.IExtension extensionObject;
		public SPeakFunctionOpenMsg1119() {}
        

		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int type
		{ 
			get{ return _type; }
			set{ _type = value; }
		}

		/// <summary>
		/// Optional: a roleid of 0 is skipped, so the reader cannot tell 0 from a missing value.
		/// Only type is guaranteed to be present.
		/// </summary>
		[global::System.ComponentModel.DefaultValue(default(int))]
		[ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"roleid", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int roleid
		{ 
			get{ return _roleid; }
			set{ _roleid = value; }
		}

		[global::System.ComponentModel.DefaultValue("")]
		[ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleName", DataFormat = ProtoBuf.DataFormat.Default)]
		
		public string roleName
		{ 
			get{ return _roleName; }
			set{ _roleName = value; }
		}
    
    #region IExtensible
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }



	///<summary>
	///领取巅峰冠军奖励
	///</summary>
    [System.Serializable]
    [ProtoBuf.ProtoContract(Name = @"CTakePeakAwardMsg1120")]
    public class CTakePeakAwardMsg1120 : ProtoBuf.IExtensible
    {
		private int _type;
		private ProtoBuf.IExtension extensionObject;
		public CTakePeakAwardMsg1120() {}
        

		/// <summary>
		/// The single required tag. Its values are interpreted by whichever handler processes this
		/// message, not by this class.
		/// </summary>
		[ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"type", DataFormat = ProtoBuf.DataFormat.TwosComplement)]
		
		public int type
		{ 
			get{ return _type; }
			set{ _type = value; }
		}
    
    #region IExtensible
    /// <summary>
    /// Unknown-field storage, the same as in every other contract in this file.
    /// </summary>
    ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) => 
          ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    #endregion
  }


}
