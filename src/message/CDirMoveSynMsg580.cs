/*
 * Holds an optional nested base position at tag 1 and a required float direction at tag 2 in a
 * protobuf-net message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDirMoveSynMsg580")]
  public partial class CDirMoveSynMsg580 : global::ProtoBuf.IExtensible
  {
    public CDirMoveSynMsg580() {}
    
    private Vector2Msg _basePos = null;
    /// <summary>
    /// When set, this is written as a length-delimited submessage with header 0x0A. When null, it
    /// is omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"basePos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg basePos
    {
      get { return _basePos; }
      set { _basePos = value; }
    }
    private float _dir;
    /// <summary>
    /// Written as header 0x15 followed by four fixed bytes. Because it is required, 0.0 is still
    /// sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"dir", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float dir
    {
      get { return _dir; }
      set { _dir = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
