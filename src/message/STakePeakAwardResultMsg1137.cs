/*
 * Carries a required bool result and a required integer takeType for an award request. Both fields
 * are always present on the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STakePeakAwardResultMsg1137")]
  public partial class STakePeakAwardResultMsg1137 : global::ProtoBuf.IExtensible
  {
    public STakePeakAwardResultMsg1137() {}
    
    private bool _result;
    /// <summary>
    /// A false result is encoded as 0 and still written, because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _takeType;
    /// <summary>
    /// takeType is a signed varint. A negative value takes ten bytes, while small non-negative
    /// values take one or two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"takeType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int takeType
    {
      get { return _takeType; }
      set { _takeType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
