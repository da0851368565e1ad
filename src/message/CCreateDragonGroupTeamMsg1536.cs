/*
 * A protobuf-net request with no fields. With no extension data it encodes to an empty byte
 * sequence.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCreateDragonGroupTeamMsg1536")]
  public partial class CCreateDragonGroupTeamMsg1536 : global::ProtoBuf.IExtensible
  {
    public CCreateDragonGroupTeamMsg1536() {}
    
    /// <summary>
    /// This stays null until GetExtensionObject is called with createIfMissing true, for example
    /// when deserialization meets an unknown tag.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
