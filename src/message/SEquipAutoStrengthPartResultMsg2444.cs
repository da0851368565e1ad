/*
 * Wraps a single repeated list of PosLevel entries as a protobuf-net message, with the usual
 * extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEquipAutoStrengthPartResultMsg2444")]
  public partial class SEquipAutoStrengthPartResultMsg2444 : global::ProtoBuf.IExtensible
  {
    public SEquipAutoStrengthPartResultMsg2444() {}
    
    /// <summary>
    /// Read-only and created with the object, so it is never null. Decoded entries are appended. An
    /// empty list leaves nothing on the wire apart from unknown fields kept by the extension
    /// object.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PosLevel> _updatePos = new global::System.Collections.Generic.List<PosLevel>();
    [global::ProtoBuf.ProtoMember(1, Name=@"updatePos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PosLevel> updatePos
    {
      get { return _updatePos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
