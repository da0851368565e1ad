/*
 * Field-less protobuf-net contract: only its extension slot can carry data, so a new instance
 * writes zero bytes.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetSmashEggAllInfoMsg20008")]
  public partial class CGetSmashEggAllInfoMsg20008 : global::ProtoBuf.IExtensible
  {
    public CGetSmashEggAllInfoMsg20008() {}
    
    /// <summary>
    /// Stays null until protobuf-net asks for it with createIfMissing set.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
