/*
 * Combines a required modelId and refTime with an optional nested Vector2Msg position in a
 * protobuf-net contract. The two integers are written on every serialization, the position only
 * when it is not null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Monster")]
  public partial class Monster : global::ProtoBuf.IExtensible
  {
    public Monster() {}
    
    private int _modelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"modelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelId
    {
      get { return _modelId; }
      set { _modelId = value; }
    }
    /// <summary>
    /// Null unless set or read from the wire. When present it is written as a length-prefixed
    /// nested message under key 0x12, and code reading pos must handle the null case.
    /// </summary>
    private Vector2Msg _pos = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    /// <summary>
    /// Required, so a value of 0 is emitted explicitly under key 0x18 instead of being skipped.
    /// </summary>
    private int _refTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"refTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int refTime
    {
      get { return _refTime; }
      set { _refTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
