/*
 * Describes one item as a protobuf-net contract: six required scalars, an optional string id and a
 * repeated list of AmuletPropInfo entries. On write, protobuf-net walks the members in ascending
 * tag order and emits each AmuletPropInfo as a nested, length-delimited message. On read, it fills
 * the same instance, so the prop list can only grow during deserialization. Unknown fields go into
 * extensionObject and are written again on the next save.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AmuletInfo")]
  public partial class AmuletInfo : global::ProtoBuf.IExtensible
  {
    public AmuletInfo() {}
    
    private int _GSValue;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"GSValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int GSValue
    {
      get { return _GSValue; }
      set { _GSValue = value; }
    }
    /// <summary>
    /// Optional with a default of "", so protobuf-net skips the field when the value equals that
    /// default, and a reader that gets no tag 2 keeps "".
    /// </summary>
    private string _amuletId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"amuletId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string amuletId
    {
      get { return _amuletId; }
      set { _amuletId = value; }
    }
    private bool _isEffective;
    /// <summary>
    /// A bool in the Default format goes out as a varint 0 or 1 under tag byte 0x18, and it is
    /// written even when false because it is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isEffective", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isEffective
    {
      get { return _isEffective; }
      set { _isEffective = value; }
    }
    private int _itemModelId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"itemModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemModelId
    {
      get { return _itemModelId; }
      set { _itemModelId = value; }
    }
    private int _itemType;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"itemType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemType
    {
      get { return _itemType; }
      set { _itemType = value; }
    }
    /// <summary>
    /// Read-only with no setter, so callers change the list in place; deserializing into an
    /// instance that already holds items appends to them rather than replacing them. Each element
    /// is written as its own tag 6 entry, so an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AmuletPropInfo> _prop = new global::System.Collections.Generic.List<AmuletPropInfo>();
    [global::ProtoBuf.ProtoMember(6, Name=@"prop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AmuletPropInfo> prop
    {
      get { return _prop; }
    }
  
    private int _quality;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quality
    {
      get { return _quality; }
      set { _quality = value; }
    }
    private int _subType;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
