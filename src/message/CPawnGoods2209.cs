/*
 * Carries three required ints, count, itemId and type, as fields 1, 3 and 4, and an optional
 * string, equipId, as field 2. Unknown fields are kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPawnGoods2209")]
  public partial class CPawnGoods2209 : global::ProtoBuf.IExtensible
  {
    public CPawnGoods2209() {}
    
    private int _count;
    /// <summary>
    /// Because it is required, count is written even when it is 0. Like the other ints, it is a
    /// plain varint and takes 10 bytes if negative.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int count
    {
      get { return _count; }
      set { _count = value; }
    }
    private string _equipId = "";
    /// <summary>
    /// This field is optional with a default of "", so protobuf-net skips equipId when it is empty.
    /// An empty value and an absent one therefore read back the same.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    private int _itemId;
    /// <summary>
    /// itemId and type are also required, so both are written even when they are 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
