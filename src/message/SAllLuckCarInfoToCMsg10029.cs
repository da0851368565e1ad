/*
 * Combines two optional nested objects, an AllLuckCarInfoToCInfo and a RewarderMsgInfo, with a
 * required bool and two required ints under tags 1 to 5. The nested members start as null and are
 * skipped when null, while the scalars are always written. Nothing in the class relates useCardNum
 * to useCardMaxNum, so any bound between them rests with whoever fills them.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAllLuckCarInfoToCMsg10029")]
  public partial class SAllLuckCarInfoToCMsg10029 : global::ProtoBuf.IExtensible
  {
    public SAllLuckCarInfoToCMsg10029() {}
    
    /// <summary>
    /// A reader that finds no tag 1 leaves info null.
    /// </summary>
    private AllLuckCarInfoToCInfo _info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public AllLuckCarInfoToCInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    /// <summary>
    /// The same applies to ownerRewardInfo under tag 2, so consumers must check for null.
    /// </summary>
    private RewarderMsgInfo _ownerRewardInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ownerRewardInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public RewarderMsgInfo ownerRewardInfo
    {
      get { return _ownerRewardInfo; }
      set { _ownerRewardInfo = value; }
    }
    private bool _toFace;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"toFace", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool toFace
    {
      get { return _toFace; }
      set { _toFace = value; }
    }
    private int _useCardMaxNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"useCardMaxNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int useCardMaxNum
    {
      get { return _useCardMaxNum; }
      set { _useCardMaxNum = value; }
    }
    /// <summary>
    /// Stored and sent as given, with no clamp against useCardMaxNum.
    /// </summary>
    private int _useCardNum;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"useCardNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int useCardNum
    {
      get { return _useCardNum; }
      set { _useCardNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
