namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateAmuletEquipUnlockInfo2048")]
  public partial class SUpdateAmuletEquipUnlockInfo2048 : global::ProtoBuf.IExtensible
  {
    public SUpdateAmuletEquipUnlockInfo2048() {}
    
    /// <summary>
    /// This is null unless it is set or received. With IsRequired false, a null value is skipped
    /// when serializing.
    /// </summary>
    private AmuletEquipUnlockInfo _equipUnlockInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"equipUnlockInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public AmuletEquipUnlockInfo equipUnlockInfo
    {
      get { return _equipUnlockInfo; }
      set { _equipUnlockInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
