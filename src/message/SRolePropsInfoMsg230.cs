/*
 * Carries a repeated list of PropPairMsg entries for protobuf-net, each written as its own
 * length-prefixed message under field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRolePropsInfoMsg230")]
  public partial class SRolePropsInfoMsg230 : global::ProtoBuf.IExtensible
  {
    public SRolePropsInfoMsg230() {}
    
    /// <summary>
    /// Never null and getter-only; a read into an existing object appends to whatever entries are
    /// already there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PropPairMsg> _props = new global::System.Collections.Generic.List<PropPairMsg>();
    [global::ProtoBuf.ProtoMember(1, Name=@"props", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PropPairMsg> props
    {
      get { return _props; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
