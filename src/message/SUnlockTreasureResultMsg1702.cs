namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnlockTreasureResultMsg1702")]
  public partial class SUnlockTreasureResultMsg1702 : global::ProtoBuf.IExtensible
  {
    public SUnlockTreasureResultMsg1702() {}
    
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _treasureId;
    /// <summary>
    /// Always written, including when it is 0, whatever the value of result.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"treasureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int treasureId
    {
      get { return _treasureId; }
      set { _treasureId = value; }
    }
    /// <summary>
    /// This is null by default and left null when field 3 is missing. Code reading treasureInfo
    /// needs a null check even when result is true, because nothing here enforces that both are
    /// set.
    /// </summary>
    private Treasure _treasureInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"treasureInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Treasure treasureInfo
    {
      get { return _treasureInfo; }
      set { _treasureInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
