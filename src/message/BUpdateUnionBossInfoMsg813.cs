/*
 * Wraps one optional UnionBossInfo sub-message under tag 1, written only when it is non-null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUpdateUnionBossInfoMsg813")]
  public partial class BUpdateUnionBossInfoMsg813 : global::ProtoBuf.IExtensible
  {
    public BUpdateUnionBossInfoMsg813() {}
    
    /// <summary>
    /// Null until assigned or read from input. An absent tag 1 leaves it null, so consumers must
    /// check it before use.
    /// </summary>
    private UnionBossInfo _unionBossInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unionBossInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionBossInfo unionBossInfo
    {
      get { return _unionBossInfo; }
      set { _unionBossInfo = value; }
    }
    /// <summary>
    /// Stores unknown tags.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
