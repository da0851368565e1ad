/*
 * Declares CGetRewardBoxMsg20021 as an empty protobuf-net contract; only unknown fields retained
 * by its extension object appear in its encoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetRewardBoxMsg20021")]
  public partial class CGetRewardBoxMsg20021 : global::ProtoBuf.IExtensible
  {
    public CGetRewardBoxMsg20021() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
