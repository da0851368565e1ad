/*
 * Declares a protobuf-net contract with no fields, which encodes as an empty payload; the
 * extension object lets any unknown fields a sender adds pass through unchanged.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUpdateFortuneMsg10034")]
  public partial class CUpdateFortuneMsg10034 : global::ProtoBuf.IExtensible
  {
    public CUpdateFortuneMsg10034() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
