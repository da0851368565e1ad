/*
 * Declares a protobuf-net contract with two required integers, itemId in field 1 and useNum in
 * field 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUseLuckCarCardMsg10030")]
  public partial class CUseLuckCarCardMsg10030 : global::ProtoBuf.IExtensible
  {
    public CUseLuckCarCardMsg10030() {}
    
    private int _itemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private int _useNum;
    /// <summary>
    /// No range is checked here; any int passes through, a useNum of 0 is still written because the
    /// member is required, and a negative one takes ten varint bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"useNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int useNum
    {
      get { return _useNum; }
      set { _useNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
