/*
 * Carries two repeated nested-message lists for protobuf-net, todayRechargeInfos at tag 1 and
 * totalDaysRechageInfos at tag 2, with no logic of its own.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDaysRechargeInfoMsg1650")]
  public partial class SDaysRechargeInfoMsg1650 : global::ProtoBuf.IExtensible
  {
    public SDaysRechargeInfoMsg1650() {}
    
    /// <summary>
    /// The list is created once and exposed only through a getter, so protobuf-net fills it by
    /// adding items. Reading into an instance that already holds items appends to them. An empty
    /// list writes no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TodayRechargeInfo> _todayRechargeInfos = new global::System.Collections.Generic.List<TodayRechargeInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"todayRechargeInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TodayRechargeInfo> todayRechargeInfos
    {
      get { return _todayRechargeInfos; }
    }
  
    private readonly global::System.Collections.Generic.List<TotalDaysRechageInfo> _totalDaysRechageInfos = new global::System.Collections.Generic.List<TotalDaysRechageInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"totalDaysRechageInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TotalDaysRechageInfo> totalDaysRechageInfos
    {
      get { return _totalDaysRechageInfos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
