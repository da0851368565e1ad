/*
 * Holds an int and a bool as a protobuf-net contract; the serializer builds it through the empty
 * constructor and then reads or writes each property by its field number.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRewardBoxResult20022")]
  public partial class SRewardBoxResult20022 : global::ProtoBuf.IExtensible
  {
    public SRewardBoxResult20022() {}
    
    private int _progressNum;
    /// <summary>
    /// Required, so even a zero is written: one tag byte plus a one-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"progressNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int progressNum
    {
      get { return _progressNum; }
      set { _progressNum = value; }
    }
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
