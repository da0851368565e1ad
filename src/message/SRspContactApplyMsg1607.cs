/*
 * Describes the protobuf-net wire layout of SRspContactApplyMsg1607: three repeated fields holding
 * MarryApplyInfo entries, int values and SimpleApplyInfo entries under tags 1 to 3. All three
 * lists are created with the object and have no setters, so the serializer fills them by adding
 * items. Fields with unknown tags go into the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspContactApplyMsg1607")]
  public partial class SRspContactApplyMsg1607 : global::ProtoBuf.IExtensible
  {
    public SRspContactApplyMsg1607() {}
    
    /// <summary>
    /// Tag 1 is written as one length-delimited entry per MarryApplyInfo, and an empty list writes
    /// nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MarryApplyInfo> _applyList = new global::System.Collections.Generic.List<MarryApplyInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"applyList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MarryApplyInfo> applyList
    {
      get { return _applyList; }
    }
  
    /// <summary>
    /// Tag 2 is not packed, so each int gets its own key and varint: the list {3, 5} encodes as 10
    /// 03 10 05.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _onlineList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"onlineList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> onlineList
    {
      get { return _onlineList; }
    }
  
    /// <summary>
    /// Each SimpleApplyInfo is its own submessage keyed 0x1A, and the entries are read back in wire
    /// order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SimpleApplyInfo> _simpleApplyList = new global::System.Collections.Generic.List<SimpleApplyInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"simpleApplyList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SimpleApplyInfo> simpleApplyList
    {
      get { return _simpleApplyList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
