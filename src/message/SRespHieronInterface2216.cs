/*
 * Carries a repeated list of HieronInfo entries as protobuf field 1, each written as its own
 * length-delimited sub-message, with unknown fields kept through the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRespHieronInterface2216")]
  public partial class SRespHieronInterface2216 : global::ProtoBuf.IExtensible
  {
    public SRespHieronInterface2216() {}
    
    /// <summary>
    /// Read-only and created up front, so the serializer appends decoded entries to this same list
    /// and callers never see null; an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<HieronInfo> _hieronInfo = new global::System.Collections.Generic.List<HieronInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"hieronInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<HieronInfo> hieronInfo
    {
      get { return _hieronInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
