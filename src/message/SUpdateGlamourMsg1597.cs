/*
 * Declares a protobuf-net contract with one required int, glamour, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateGlamourMsg1597")]
  public partial class SUpdateGlamourMsg1597 : global::ProtoBuf.IExtensible
  {
    public SUpdateGlamourMsg1597() {}
    
    private int _glamour;
    /// <summary>
    /// Required means a zero glamour is still written; the TwosComplement format encodes it as a
    /// plain varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"glamour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int glamour
    {
      get { return _glamour; }
      set { _glamour = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
