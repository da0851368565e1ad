/*
 * A protobuf-net contract that declares no fields. A new instance serializes to an empty message,
 * and extensionObject keeps unknown fields from a read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMoveStopMsg19")]
  public partial class CMoveStopMsg19 : global::ProtoBuf.IExtensible
  {
    public CMoveStopMsg19() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
