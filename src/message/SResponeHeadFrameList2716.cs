/*
 * Carries HeadFrameInfo entries as repeated protobuf field 1 under the contract name given in the
 * attribute. The serializer fills the list, callers read it through the getter, and unknown fields
 * stay in the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponeHeadFrameList2716")]
  public partial class SResponeHeadFrameList2716 : global::ProtoBuf.IExtensible
  {
    public SResponeHeadFrameList2716() {}
    
    /// <summary>
    /// There is no setter, so callers change the contents with Add or Clear on the returned list
    /// rather than assigning a new one.
    /// </summary>
    private readonly global::System.Collections.Generic.List<HeadFrameInfo> _headFrameInfos = new global::System.Collections.Generic.List<HeadFrameInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"headFrameInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<HeadFrameInfo> headFrameInfos
    {
      get { return _headFrameInfos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
