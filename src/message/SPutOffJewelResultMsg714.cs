/*
 * Reports a holeId and a boolean result as fields 1 and 2. Both are required, so protobuf-net
 * writes them even when they are 0 or false.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPutOffJewelResultMsg714")]
  public partial class SPutOffJewelResultMsg714 : global::ProtoBuf.IExtensible
  {
    public SPutOffJewelResultMsg714() {}
    
    /// <summary>
    /// TwosComplement varint: a hole id of 5 encodes its value in one byte, while any negative id
    /// takes ten.
    /// </summary>
    private int _holeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"holeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int holeId
    {
      get { return _holeId; }
      set { _holeId = value; }
    }
    /// <summary>
    /// Always written, so a failure still sends the field, with the value false.
    /// </summary>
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
