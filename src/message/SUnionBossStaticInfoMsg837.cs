namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionBossStaticInfoMsg837")]
  public partial class SUnionBossStaticInfoMsg837 : global::ProtoBuf.IExtensible
  {
    public SUnionBossStaticInfoMsg837() {}
    
    private int _bossId;
    /// <summary>
    /// Field number 1 ties this value to the peer, and renumbering any member here breaks decoding
    /// on the other side.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bossId
    {
      get { return _bossId; }
      set { _bossId = value; }
    }
    private bool _isCanUpGrade;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isCanUpGrade", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isCanUpGrade
    {
      get { return _isCanUpGrade; }
      set { _isCanUpGrade = value; }
    }
    private bool _isHaveHurtList;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isHaveHurtList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isHaveHurtList
    {
      get { return _isHaveHurtList; }
      set { _isHaveHurtList = value; }
    }
    /// <summary>
    /// The library creates this only when it passes createIfMissing as true, so a message without
    /// unknown fields carries no extension storage.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
