/*
 * Holds a repeated list of PVPHistoryBattleInfo entries and two required totals as a protobuf-net
 * contract; the list occupies tag 1 and the totals tags 2 and 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRequestPVPHistoryBattleMsg2546")]
  public partial class SRequestPVPHistoryBattleMsg2546 : global::ProtoBuf.IExtensible
  {
    public SRequestPVPHistoryBattleMsg2546() {}
    
    /// <summary>
    /// Starts empty and is never replaced; each entry read from the stream is appended, and an
    /// empty list adds no bytes when written.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PVPHistoryBattleInfo> _pvpHistoryBattleInfo = new global::System.Collections.Generic.List<PVPHistoryBattleInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"pvpHistoryBattleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PVPHistoryBattleInfo> pvpHistoryBattleInfo
    {
      get { return _pvpHistoryBattleInfo; }
    }
  
    /// <summary>
    /// These totals are stored independently of the list, so this class does not derive them from
    /// or check them against the entries.
    /// </summary>
    private int _totalJointIntegral;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"totalJointIntegral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalJointIntegral
    {
      get { return _totalJointIntegral; }
      set { _totalJointIntegral = value; }
    }
    private int _totalJointNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"totalJointNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalJointNum
    {
      get { return _totalJointNum; }
      set { _totalJointNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
