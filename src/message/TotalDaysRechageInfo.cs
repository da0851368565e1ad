/*
 * Carries one record as a protobuf message: a single optional ItemPair plus five required ints,
 * state, needRechageJadeNum, maxDays, index and currSatisfyDays. protobuf-net serializes each
 * property under its ProtoMember tag and always writes the required ints, zero included. The
 * nested ItemPair travels as an embedded message under tag 1 only when it is set.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TotalDaysRechageInfo")]
  public partial class TotalDaysRechageInfo : global::ProtoBuf.IExtensible
  {
    public TotalDaysRechageInfo() {}
    
    /// <summary>
    /// Unlike TodayRechargeInfo's list, this is one ItemPair reference that starts as null. A null
    /// value writes nothing, and on reading, protobuf-net creates the object only if tag 1 is
    /// present, so callers must check for null.
    /// </summary>
    private ItemPair _items = null;
    /// <summary>
    /// An embedded message that appears more than once in the input is merged by protobuf-net into
    /// the same ItemPair, not replaced.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ItemPair items
    {
      get { return _items; }
      set { _items = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private int _needRechageJadeNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"needRechageJadeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int needRechageJadeNum
    {
      get { return _needRechageJadeNum; }
      set { _needRechageJadeNum = value; }
    }
    private int _maxDays;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"maxDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxDays
    {
      get { return _maxDays; }
      set { _maxDays = value; }
    }
    private int _index;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _currSatisfyDays;
    /// <summary>
    /// currSatisfyDays and maxDays are independent ints, and nothing in this class keeps one within
    /// the bounds of the other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"currSatisfyDays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currSatisfyDays
    {
      get { return _currSatisfyDays; }
      set { _currSatisfyDays = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
