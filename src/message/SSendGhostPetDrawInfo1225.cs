/*
 * Carries one repeated field, ghostPetClassifyInfo1, of GhostPetDrawClassifyInfo at tag 1; the
 * same element type appears at tag 8 of SSendGhostPetPreRedPotinInfo1231 under another name.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendGhostPetDrawInfo1225")]
  public partial class SSendGhostPetDrawInfo1225 : global::ProtoBuf.IExtensible
  {
    public SSendGhostPetDrawInfo1225() {}
    
    /// <summary>
    /// Populated in place by protobuf-net; the property only exposes the list and cannot swap it
    /// for another.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GhostPetDrawClassifyInfo> _ghostPetClassifyInfo1 = new global::System.Collections.Generic.List<GhostPetDrawClassifyInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ghostPetClassifyInfo1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GhostPetDrawClassifyInfo> ghostPetClassifyInfo1
    {
      get { return _ghostPetClassifyInfo1; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
