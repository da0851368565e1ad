/*
 * Carries a repeated list of DragonGrouApplyRoleInfo entries at tag 1 and nothing else, so an
 * empty list serializes to no field bytes apart from any retained extension data.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendDragonGroupApplyList802")]
  public partial class SSendDragonGroupApplyList802 : global::ProtoBuf.IExtensible
  {
    public SSendDragonGroupApplyList802() {}
    
    /// <summary>
    /// Readonly with no setter, so callers add or remove entries in place instead of assigning a
    /// new list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DragonGrouApplyRoleInfo> _applylist = new global::System.Collections.Generic.List<DragonGrouApplyRoleInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"applylist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DragonGrouApplyRoleInfo> applylist
    {
      get { return _applylist; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
