/*
 * Carries a single repeated field of a nested contract type for protobuf-net, and that list is the
 * whole payload apart from retained unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBingYongPropResultMsg2514")]
  public partial class SBingYongPropResultMsg2514 : global::ProtoBuf.IExtensible
  {
    public SBingYongPropResultMsg2514() {}
    
    /// <summary>
    /// Each element is its own length-prefixed entry under tag 1 and list order is kept on the
    /// wire, while an empty list produces no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BingYongPropInfo> _propInfos = new global::System.Collections.Generic.List<BingYongPropInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"propInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BingYongPropInfo> propInfos
    {
      get { return _propInfos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
