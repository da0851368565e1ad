/*
 * Carries an optional nested EncouragementInfo, a repeated list of UnionBossHurtList messages and
 * an optional nested UnionBossInfo as fields 1 to 3. The two single messages may be null, while
 * the list always exists and may be empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SKillCurrUnionBossMsg810")]
  public partial class SKillCurrUnionBossMsg810 : global::ProtoBuf.IExtensible
  {
    public SKillCurrUnionBossMsg810() {}
    
    /// <summary>
    /// Null unless set or decoded; null is skipped when writing.
    /// </summary>
    private EncouragementInfo _encouragementInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"encouragementInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public EncouragementInfo encouragementInfo
    {
      get { return _encouragementInfo; }
      set { _encouragementInfo = value; }
    }
    /// <summary>
    /// Fields are written in tag order, so this list sits between the two nested messages on the
    /// wire. Decoding appends each entry in order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionBossHurtList> _unionBossHurtList = new global::System.Collections.Generic.List<UnionBossHurtList>();
    [global::ProtoBuf.ProtoMember(2, Name=@"unionBossHurtList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionBossHurtList> unionBossHurtList
    {
      get { return _unionBossHurtList; }
    }
  
    /// <summary>
    /// Like field 1, this is optional and stays null when tag 3 is absent.
    /// </summary>
    private UnionBossInfo _unionBossInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"unionBossInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionBossInfo unionBossInfo
    {
      get { return _unionBossInfo; }
      set { _unionBossInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
