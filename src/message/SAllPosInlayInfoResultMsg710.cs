/*
 * Carries a repeated PosInlayInfo list under tag 1, created with the object and exposed without a
 * setter.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAllPosInlayInfoResultMsg710")]
  public partial class SAllPosInlayInfoResultMsg710 : global::ProtoBuf.IExtensible
  {
    public SAllPosInlayInfoResultMsg710() {}
    
    /// <summary>
    /// Never null. An empty list sends no entries and decodes back as empty, and decoding appends
    /// to whatever the list already holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PosInlayInfo> _infos = new global::System.Collections.Generic.List<PosInlayInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PosInlayInfo> infos
    {
      get { return _infos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
