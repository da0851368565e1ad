/*
 * Defines a protobuf-net message that declares no fields; a new instance serializes to an empty
 * payload, while unknown fields still round-trip.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCheckTeamInfoMsg54")]
  public partial class CCheckTeamInfoMsg54 : global::ProtoBuf.IExtensible
  {
    public CCheckTeamInfoMsg54() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
