namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionBossRankListMsg846")]
  public partial class SUnionBossRankListMsg846 : global::ProtoBuf.IExtensible
  {
    public SUnionBossRankListMsg846() {}
    
    /// <summary>
    /// Each element goes on the wire as its own field-1 entry. The list is never null, and an empty
    /// rank list writes nothing for this field.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionBossRankListInfo> _infos = new global::System.Collections.Generic.List<UnionBossRankListInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionBossRankListInfo> infos
    {
      get { return _infos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
