/*
 * Carries a pair of ints, propId and propVal, as a protobuf-net message with tags 1 and 2, both
 * required and so always written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PropPairMsg")]
  public partial class PropPairMsg : global::ProtoBuf.IExtensible
  {
    public PropPairMsg() {}
    
    private int _propId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"propId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int propId
    {
      get { return _propId; }
      set { _propId = value; }
    }
    private int _propVal;
    /// <summary>
    /// TwosComplement encodes the value as a plain varint: 5 takes one byte, but a negative propVal
    /// such as -1 is sign-extended and takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"propVal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int propVal
    {
      get { return _propVal; }
      set { _propVal = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
