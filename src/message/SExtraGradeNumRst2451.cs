/*
 * Carries one required bool named rst as a protobuf-net message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SExtraGradeNumRst2451")]
  public partial class SExtraGradeNumRst2451 : global::ProtoBuf.IExtensible
  {
    public SExtraGradeNumRst2451() {}
    
    /// <summary>
    /// Written as key 0x08 and a 0 or 1 byte even when false, so the encoding is always at least
    /// two bytes.
    /// </summary>
    private bool _rst;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool rst
    {
      get { return _rst; }
      set { _rst = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
