/*
 * Declares a protobuf-net contract with a required integer currType in field 1 and a required bool
 * isOneKey in field 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUpPulseLookStarMsg2739")]
  public partial class CUpPulseLookStarMsg2739 : global::ProtoBuf.IExtensible
  {
    public CUpPulseLookStarMsg2739() {}
    
    private int _currType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currType
    {
      get { return _currType; }
      set { _currType = value; }
    }
    private bool _isOneKey;
    /// <summary>
    /// Bools go out as a one-byte varint, 0 or 1; being required, false is still written rather
    /// than omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isOneKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isOneKey
    {
      get { return _isOneKey; }
      set { _isOneKey = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
