/*
 * Declares CGetLastRewardMsg20005 as a protobuf-net contract with no members, so it encodes to an
 * empty body plus any unknown fields it retained.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetLastRewardMsg20005")]
  public partial class CGetLastRewardMsg20005 : global::ProtoBuf.IExtensible
  {
    public CGetLastRewardMsg20005() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
