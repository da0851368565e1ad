/*
 * Protobuf-net contract with no declared fields; a serialized instance is empty on the wire unless
 * its extension store holds fields read from earlier data.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAcceptAdvenTureSupportOrder1001")]
  public partial class CAcceptAdvenTureSupportOrder1001 : global::ProtoBuf.IExtensible
  {
    public CAcceptAdvenTureSupportOrder1001() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
