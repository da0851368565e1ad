/*
 * Holds a boss damage snapshot: a single entry named myself, which may be null, and a list named
 * roleRank of the same entry type.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBossHurtInfo2218")]
  public partial class SBossHurtInfo2218 : global::ProtoBuf.IExtensible
  {
    public SBossHurtInfo2218() {}
    
    private BossHurtInfo _myself = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"myself", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public BossHurtInfo myself
    {
      get { return _myself; }
      set { _myself = value; }
    }
    /// <summary>
    /// The list is readonly and get-only, so protobuf-net fills the existing list by adding each
    /// repeated element. It is never null but may be empty, and merging into an existing instance
    /// appends to the entries already there.
    /// </summary>
    private readonly global::System.Collections.Generic.List<BossHurtInfo> _roleRank = new global::System.Collections.Generic.List<BossHurtInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"roleRank", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<BossHurtInfo> roleRank
    {
      get { return _roleRank; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
