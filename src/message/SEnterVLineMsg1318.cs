/*
 * Carries two required ints, currVLine and lineState, as a small protobuf-net message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEnterVLineMsg1318")]
  public partial class SEnterVLineMsg1318 : global::ProtoBuf.IExtensible
  {
    public SEnterVLineMsg1318() {}
    
    /// <summary>
    /// Encoded as key 0x08 plus a varint. Values 0 to 127 take one value byte, and 128 takes two
    /// (0x80 0x01).
    /// </summary>
    private int _currVLine;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currVLine", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currVLine
    {
      get { return _currVLine; }
      set { _currVLine = value; }
    }
    /// <summary>
    /// Key 0x10. Like currVLine it is always written, so with no extension data the shortest
    /// encoding of this message is four bytes.
    /// </summary>
    private int _lineState;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lineState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lineState
    {
      get { return _lineState; }
      set { _lineState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
