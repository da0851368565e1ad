/*
 * Pairs a required int lineId with a repeated list of IntIntKeyVal entries as a protobuf message.
 * protobuf-net writes lineId as a varint and each list element as a separate embedded message
 * under tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TurnJobAcupointsInfoInfo")]
  public partial class TurnJobAcupointsInfoInfo : global::ProtoBuf.IExtensible
  {
    public TurnJobAcupointsInfoInfo() {}
    
    private int _lineId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"lineId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lineId
    {
      get { return _lineId; }
      set { _lineId = value; }
    }
    /// <summary>
    /// The list is fixed for the object's lifetime and filled in place, so decoding twice into one
    /// instance appends entries. Nothing here checks for duplicate keys.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IntIntKeyVal> _pList = new global::System.Collections.Generic.List<IntIntKeyVal>();
    [global::ProtoBuf.ProtoMember(2, Name=@"pList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IntIntKeyVal> pList
    {
      get { return _pList; }
    }
  
    /// <summary>
    /// Stores unknown fields for round-tripping.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
