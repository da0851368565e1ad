/*
 * Describes equipment as a protobuf-net contract: two repeated nested-message lists, an optional
 * string and six required integers. The lists are created with the instance and are only appended
 * to by the reader. The string is skipped when empty, and every integer is written each time the
 * object is serialized.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MountEquipInfo")]
  public partial class MountEquipInfo : global::ProtoBuf.IExtensible
  {
    public MountEquipInfo() {}
    
    /// <summary>
    /// Read-only list filled by appending, with each EquipItemPropInfo written as its own
    /// length-prefixed entry under field 1. An empty list writes nothing, so a reader cannot tell
    /// an empty list from an absent one.
    /// </summary>
    private readonly global::System.Collections.Generic.List<EquipItemPropInfo> _addProps = new global::System.Collections.Generic.List<EquipItemPropInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"addProps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<EquipItemPropInfo> addProps
    {
      get { return _addProps; }
    }
  
    /// <summary>
    /// Handled like addProps but with AmuletPropInfo elements under field 2. Deserializing into an
    /// object that already holds entries adds to them instead of replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AmuletPropInfo> _baseProps = new global::System.Collections.Generic.List<AmuletPropInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"baseProps", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AmuletPropInfo> baseProps
    {
      get { return _baseProps; }
    }
  
    /// <summary>
    /// An empty string equals the declared default and is not written. After reading such a message
    /// the property is "" rather than null.
    /// </summary>
    private string _equipItemId = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"equipItemId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string equipItemId
    {
      get { return _equipItemId; }
      set { _equipItemId = value; }
    }
    private int _equipPower;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"equipPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equipPower
    {
      get { return _equipPower; }
      set { _equipPower = value; }
    }
    /// <summary>
    /// Stored as an int rather than a bool, so any integer value, not only 0 and 1, is carried
    /// unchanged.
    /// </summary>
    private int _isBind;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"isBind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isBind
    {
      get { return _isBind; }
      set { _isBind = value; }
    }
    private int _itemModelId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemModelId
    {
      get { return _itemModelId; }
      set { _itemModelId = value; }
    }
    private int _itemType;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemType
    {
      get { return _itemType; }
      set { _itemType = value; }
    }
    private int _quality;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quality
    {
      get { return _quality; }
      set { _quality = value; }
    }
    private int _subType;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int subType
    {
      get { return _subType; }
      set { _subType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
