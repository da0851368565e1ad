/*
 * A command with no fields. protobuf-net serializes an instance to nothing unless
 * GetExtensionObject has collected unknown fields, which are then written back unchanged.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDragonWarLeaderCallGatherMsg1228")]
  public partial class CDragonWarLeaderCallGatherMsg1228 : global::ProtoBuf.IExtensible
  {
    public CDragonWarLeaderCallGatherMsg1228() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
