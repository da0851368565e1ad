/*
 * Carries two required integers and a required boolean for protobuf-net under tags 1 to 3, and all
 * three are written on every serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBingYongEquipOffResultMsg2516")]
  public partial class SBingYongEquipOffResultMsg2516 : global::ProtoBuf.IExtensible
  {
    public SBingYongEquipOffResultMsg2516() {}
    
    private int _id;
    /// <summary>
    /// Tags 1 and 2 are both varint integers, so swapping their tag numbers would silently exchange
    /// the values for any peer still using the old numbering.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private bool _result;
    /// <summary>
    /// false is encoded as a varint 0 and true as 1, each taking one byte after the tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
