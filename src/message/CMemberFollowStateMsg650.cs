/*
 * A protobuf-net contract that declares no fields. A fresh instance writes an empty message, and
 * extensionObject keeps any unknown fields met while reading.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMemberFollowStateMsg650")]
  public partial class CMemberFollowStateMsg650 : global::ProtoBuf.IExtensible
  {
    public CMemberFollowStateMsg650() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
