/*
 * Wraps a repeated list of GhostPetExpChange sub-messages at tag 1 for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGhostPetKillerMonsterLevelUp1232")]
  public partial class SGhostPetKillerMonsterLevelUp1232 : global::ProtoBuf.IExtensible
  {
    public SGhostPetKillerMonsterLevelUp1232() {}
    
    /// <summary>
    /// Created at construction and never reassigned, so it is never null; each element goes on the
    /// wire as a separate length-prefixed tag 1 record, and an empty list sends nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GhostPetExpChange> _ghostPetExpChange = new global::System.Collections.Generic.List<GhostPetExpChange>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ghostPetExpChange", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GhostPetExpChange> ghostPetExpChange
    {
      get { return _ghostPetExpChange; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
