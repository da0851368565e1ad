/*
 * A protobuf-net contract whose single field is a repeated list of PropPairMsg entries,
 * iconIsShow, under field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SShowVPlusMsg1552")]
  public partial class SShowVPlusMsg1552 : global::ProtoBuf.IExtensible
  {
    public SShowVPlusMsg1552() {}
    
    /// <summary>
    /// Readonly and preallocated, so it is never null; deserializing appends to it, and an empty
    /// list puts nothing on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PropPairMsg> _iconIsShow = new global::System.Collections.Generic.List<PropPairMsg>();
    [global::ProtoBuf.ProtoMember(1, Name=@"iconIsShow", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PropPairMsg> iconIsShow
    {
      get { return _iconIsShow; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
