/*
 * An empty protobuf-net message with no fields to write. Unrecognized wire fields are stored
 * through the explicit IExtensible member.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CQuitTeamMsg63")]
  public partial class CQuitTeamMsg63 : global::ProtoBuf.IExtensible
  {
    public CQuitTeamMsg63() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
