/*
 * A protobuf-net message with no fields, encoding to zero bytes unless extension data is present,
 * in which case that data is written back.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEnterQRewardMsg1144")]
  public partial class CEnterQRewardMsg1144 : global::ProtoBuf.IExtensible
  {
    public CEnterQRewardMsg1144() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
