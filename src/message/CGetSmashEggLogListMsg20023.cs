/*
 * Empty protobuf-net message: no members are declared, so serializing a new instance produces no
 * bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetSmashEggLogListMsg20023")]
  public partial class CGetSmashEggLogListMsg20023 : global::ProtoBuf.IExtensible
  {
    public CGetSmashEggLogListMsg20023() {}
    
    /// <summary>
    /// Receives any fields this contract does not know, keeping them across a read and a rewrite.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
