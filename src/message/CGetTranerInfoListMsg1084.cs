/*
 * Protobuf-net contract with no declared fields; an instance round-trips data only through its
 * extension slot.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetTranerInfoListMsg1084")]
  public partial class CGetTranerInfoListMsg1084 : global::ProtoBuf.IExtensible
  {
    public CGetTranerInfoListMsg1084() {}
    
    /// <summary>
    /// Null until first requested, then holds fields the contract does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
