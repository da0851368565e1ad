/*
 * Carries four repeated lists and three required scalars, interleaved by field number: records in
 * 1, a long in 2, ItemInfo costs in 3, index entries in 4, an int in 5, reward items in 6 and a
 * second int in 7. The serializer writes them in field-number order, and the receiver fills each
 * list by its own number. costItem is field 2 in SResponseDoClickPlutusCatMsg2434 but field 3
 * here, so the two messages' bytes are not interchangeable.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponsePlutusCatMsg2432")]
  public partial class SResponsePlutusCatMsg2432 : global::ProtoBuf.IExtensible
  {
    public SResponsePlutusCatMsg2432() {}
    
    /// <summary>
    /// Field 1, with the same PlutusCatRecord type and number as in
    /// SResponseDoClickPlutusCatMsg2434.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PlutusCatRecord> _PlutusRecord = new global::System.Collections.Generic.List<PlutusCatRecord>();
    [global::ProtoBuf.ProtoMember(1, Name=@"PlutusRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PlutusCatRecord> PlutusRecord
    {
      get { return _PlutusRecord; }
    }
  
    /// <summary>
    /// Field 2, a required 64-bit varint, so values beyond the int range still round-trip.
    /// </summary>
    private long _acEndTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"acEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long acEndTime
    {
      get { return _acEndTime; }
      set { _acEndTime = value; }
    }
    /// <summary>
    /// Field 3 here, not field 2 as in the click reply; entries are appended in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _costItem = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"costItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> costItem
    {
      get { return _costItem; }
    }
  
    /// <summary>
    /// Field 4. This type does not tie its length to any other list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PlutusCatIndexInfo> _indexInfo = new global::System.Collections.Generic.List<PlutusCatIndexInfo>();
    [global::ProtoBuf.ProtoMember(4, Name=@"indexInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PlutusCatIndexInfo> indexInfo
    {
      get { return _indexInfo; }
    }
  
    /// <summary>
    /// Field 5. It is required, so it is written even when 0.
    /// </summary>
    private int _lastDoNum;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"lastDoNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastDoNum
    {
      get { return _lastDoNum; }
      set { _lastDoNum = value; }
    }
    /// <summary>
    /// Field 6, empty when no reward entries arrive and never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PlutusCatRewardItem> _rewardItem = new global::System.Collections.Generic.List<PlutusCatRewardItem>();
    [global::ProtoBuf.ProtoMember(6, Name=@"rewardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PlutusCatRewardItem> rewardItem
    {
      get { return _rewardItem; }
    }
  
    /// <summary>
    /// Field 7, a 32-bit int, so totals above 2,147,483,647 do not fit.
    /// </summary>
    private int _totalRechargeJade;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"totalRechargeJade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalRechargeJade
    {
      get { return _totalRechargeJade; }
      set { _totalRechargeJade = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Keeps fields this contract does not list, so re-encoding a decoded reply writes them back
    /// out.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
