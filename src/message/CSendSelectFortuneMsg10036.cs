/*
 * Field-less protobuf-net contract, so the message type is the whole request and its encoded body
 * is empty when no extension data is kept.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSendSelectFortuneMsg10036")]
  public partial class CSendSelectFortuneMsg10036 : global::ProtoBuf.IExtensible
  {
    public CSendSelectFortuneMsg10036() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
