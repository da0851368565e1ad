/*
 * Wraps one required int, index, as protobuf field 1, and keeps unknown fields in the extension
 * object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPullExchangeLog2207")]
  public partial class CPullExchangeLog2207 : global::ProtoBuf.IExtensible
  {
    public CPullExchangeLog2207() {}
    
    private int _index;
    /// <summary>
    /// Because it is required, index is written even when it is 0. As a plain varint, a negative
    /// index would take 10 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
