/*
 * Protobuf-net contract with no data members, so a fresh instance encodes as an empty buffer.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGiveUpAdventureSupportOrder1003")]
  public partial class CGiveUpAdventureSupportOrder1003 : global::ProtoBuf.IExtensible
  {
    public CGiveUpAdventureSupportOrder1003() {}
    
    /// <summary>
    /// Lazy extension holder, populated with fields the contract does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
