/*
 * Protobuf-net contract without data members, so serializing a new instance yields no bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CIsCanExchangeCampMsg738")]
  public partial class CIsCanExchangeCampMsg738 : global::ProtoBuf.IExtensible
  {
    public CIsCanExchangeCampMsg738() {}
    
    /// <summary>
    /// Lazily created store for fields read from the wire that match no member.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
