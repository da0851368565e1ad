/*
 * Pairs a required integer dartCarId with an optional Vector2Msg position. Only the id is
 * guaranteed to be present after a read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSyncDartCarPosMsg1072")]
  public partial class SSyncDartCarPosMsg1072 : global::ProtoBuf.IExtensible
  {
    public SSyncDartCarPosMsg1072() {}
    
    private int _dartCarId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dartCarId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dartCarId
    {
      get { return _dartCarId; }
      set { _dartCarId = value; }
    }
    /// <summary>
    /// Starts as null. A null position is not written, and reading a message without tag 2 leaves
    /// it null, so callers must check for null before using it.
    /// </summary>
    private Vector2Msg _pos = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
