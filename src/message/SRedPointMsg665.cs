/*
 * Carries a required int redPoint and a required boolean sendState as fields 1 and 2. Both are
 * written even when they are 0 or false.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRedPointMsg665")]
  public partial class SRedPointMsg665 : global::ProtoBuf.IExtensible
  {
    public SRedPointMsg665() {}
    
    /// <summary>
    /// A plain varint: values 0 to 127 take one byte, and negative values take ten.
    /// </summary>
    private int _redPoint;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"redPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int redPoint
    {
      get { return _redPoint; }
      set { _redPoint = value; }
    }
    /// <summary>
    /// Required, so false is sent explicitly rather than omitted.
    /// </summary>
    private bool _sendState;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sendState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool sendState
    {
      get { return _sendState; }
      set { _sendState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
