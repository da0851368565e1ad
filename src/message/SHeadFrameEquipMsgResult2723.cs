/*
 * Carries a required headFrameId, a required boolean result and a required integer type at tags 1
 * to 3 for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SHeadFrameEquipMsgResult2723")]
  public partial class SHeadFrameEquipMsgResult2723 : global::ProtoBuf.IExtensible
  {
    public SHeadFrameEquipMsgResult2723() {}
    
    /// <summary>
    /// Written even when 0, as a plain varint.
    /// </summary>
    private int _headFrameId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"headFrameId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int headFrameId
    {
      get { return _headFrameId; }
      set { _headFrameId = value; }
    }
    /// <summary>
    /// Encoded as 0 or 1 and always sent.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Named type, which C# allows as a property name; a negative value would cost ten bytes.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Holds fields with tags other than 1 to 3.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
