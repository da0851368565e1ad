/*
 * Protobuf-net response with one repeated activity list under tag 1; decoded entries are appended
 * to the readonly list, and unknown tags are stored in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseUnionActivityMsg577")]
  public partial class SResponseUnionActivityMsg577 : global::ProtoBuf.IExtensible
  {
    public SResponseUnionActivityMsg577() {}
    
    /// <summary>
    /// The list exists from construction, so it is never null; an empty list sends no tag 1 and
    /// decodes back as empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionActivityInfo> _activityInfo = new global::System.Collections.Generic.List<UnionActivityInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"activityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionActivityInfo> activityInfo
    {
      get { return _activityInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
