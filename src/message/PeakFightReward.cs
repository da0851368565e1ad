/*
 * Groups two required counters, a required infoId and a list of AtInstanceDropItems into a
 * protobuf-net message. The list is created together with the object and has no setter, so both
 * the deserializer and callers fill it in place. The ints are written on every encode.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PeakFightReward")]
  public partial class PeakFightReward : global::ProtoBuf.IExtensible
  {
    public PeakFightReward() {}
    
    private int _currentCount;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currentCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentCount
    {
      get { return _currentCount; }
      set { _currentCount = value; }
    }
    private int _infoId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"infoId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int infoId
    {
      get { return _infoId; }
      set { _infoId = value; }
    }
    /// <summary>
    /// The list is readonly and never null; decoding into an existing instance appends to whatever
    /// it already holds, so an instance that is reused must be cleared first.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AtInstanceDropItems> _showItems = new global::System.Collections.Generic.List<AtInstanceDropItems>();
    /// <summary>
    /// This is a repeated field: an empty list writes nothing, and each item is written as its own
    /// key 0x1A ((3&lt;&lt;3)|2) followed by a length-prefixed message.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"showItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AtInstanceDropItems> showItems
    {
      get { return _showItems; }
    }
  
    /// <summary>
    /// The value is encoded even when it is 0; nothing in this class ties it to currentCount or
    /// checks that one is not larger than the other.
    /// </summary>
    private int _totalCount;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"totalCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int totalCount
    {
      get { return _totalCount; }
      set { _totalCount = value; }
    }
    /// <summary>
    /// Holds undeclared fields so they can be written back on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
