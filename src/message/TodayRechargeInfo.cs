/*
 * Carries one record as a protobuf message: a repeated list of ItemPair entries plus four int
 * fields, state, needRechageJadeNum, index and currRechageJadeNum. protobuf-net reads and writes
 * it using the ProtoContract and ProtoMember attributes and matches each property to its tag
 * number. The tags, not the property names or their order in the class, must agree with the schema
 * the other side uses.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TodayRechargeInfo")]
  public partial class TodayRechargeInfo : global::ProtoBuf.IExtensible
  {
    public TodayRechargeInfo() {}
    
    /// <summary>
    /// The list is readonly and has only a getter, so protobuf-net adds decoded ItemPair entries to
    /// this instance instead of replacing it. Deserializing into an object that already holds items
    /// appends to them, and an empty list writes nothing for tag 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemPair> _items = new global::System.Collections.Generic.List<ItemPair>();
    [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemPair> items
    {
      get { return _items; }
    }
  
    private int _state;
    /// <summary>
    /// IsRequired = true makes protobuf-net write this int even when it is 0. TwosComplement
    /// encodes it as a plain varint, so a negative value costs ten bytes on the wire.
    /// </summary>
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
    private int _index;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private int _currRechageJadeNum;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"currRechageJadeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currRechageJadeNum
    {
      get { return _currRechageJadeNum; }
      set { _currRechageJadeNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
