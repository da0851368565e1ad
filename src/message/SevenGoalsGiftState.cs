/*
 * Holds an entry's counters, state, a list of ItemPair entries and an optional string as a
 * protobuf-net contract. The list sits at tag 3, between required integers. Because protobuf
 * matches fields by tag, the order of fields in a stream does not have to follow declaration
 * order.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SevenGoalsGiftState")]
  public partial class SevenGoalsGiftState : global::ProtoBuf.IExtensible
  {
    public SevenGoalsGiftState() {}
    
    private int _giftdays;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"giftdays", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int giftdays
    {
      get { return _giftdays; }
      set { _giftdays = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Created once and never replaced; the reader adds one ItemPair for each tag-3 entry it meets,
    /// and an empty list produces no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemPair> _itemPairs = new global::System.Collections.Generic.List<ItemPair>();
    [global::ProtoBuf.ProtoMember(3, Name=@"itemPairs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemPair> itemPairs
    {
      get { return _itemPairs; }
    }
  
    /// <summary>
    /// Required, so a zero count is still written as 0x20 0x00.
    /// </summary>
    private int _residueTimes;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"residueTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int residueTimes
    {
      get { return _residueTimes; }
      set { _residueTimes = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Not required and has a default, so the writer omits it while unchanged; any value is passed
    /// through as text without validation.
    /// </summary>
    private string _url = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"url", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string url
    {
      get { return _url; }
      set { _url = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
