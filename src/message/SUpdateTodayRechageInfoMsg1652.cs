/*
 * Carries two optional nested messages, TodayRechargeInfo and TotalDaysRechageInfo, plus a
 * required int type. Either nested field may be null: null is not written, and a missing tag
 * leaves the property null after deserialization, so check each one before reading it.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateTodayRechageInfoMsg1652")]
  public partial class SUpdateTodayRechageInfoMsg1652 : global::ProtoBuf.IExtensible
  {
    public SUpdateTodayRechageInfoMsg1652() {}
    
    private TodayRechargeInfo _todayRechargeInfos = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"todayRechargeInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TodayRechargeInfo todayRechargeInfos
    {
      get { return _todayRechargeInfos; }
      set { _todayRechargeInfos = value; }
    }
    /// <summary>
    /// Independent of field 1, so any of the four null and non-null combinations can arrive.
    /// </summary>
    private TotalDaysRechageInfo _totalDaysRechageInfos = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"totalDaysRechageInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TotalDaysRechageInfo totalDaysRechageInfos
    {
      get { return _totalDaysRechageInfos; }
      set { _totalDaysRechageInfos = value; }
    }
    private int _type;
    /// <summary>
    /// Always written, even at zero, because it is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
