/*
 * Holds a flag, two integer type codes and a list of DragonGroupInfo entries as a protobuf-net
 * contract, read and written by tag numbers 1 to 4.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SendDragonGroupPlatFormShowListResult")]
  public partial class SendDragonGroupPlatFormShowListResult : global::ProtoBuf.IExtensible
  {
    public SendDragonGroupPlatFormShowListResult() {}
    
    /// <summary>
    /// The default format for bool writes a varint 0 or 1, and because the member is required,
    /// false is still sent.
    /// </summary>
    private bool _isMaxNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isMaxNum", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isMaxNum
    {
      get { return _isMaxNum; }
      set { _isMaxNum = value; }
    }
    private int _listType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"listType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int listType
    {
      get { return _listType; }
      set { _listType = value; }
    }
    private int _reqType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"reqType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reqType
    {
      get { return _reqType; }
      set { _reqType = value; }
    }
    /// <summary>
    /// Has no setter, so decoding appends into this instance, and merging into an existing object
    /// keeps its earlier entries; each element goes out separately under tag byte 0x22.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DragonGroupInfo> _showList = new global::System.Collections.Generic.List<DragonGroupInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"showList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DragonGroupInfo> showList
    {
      get { return _showList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
