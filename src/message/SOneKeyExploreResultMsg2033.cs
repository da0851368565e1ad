/*
 * Carries a required boolean result, a repeated ItemInfo list rewards, and three required integers
 * todayNum, type and wordId, as protobuf fields 1 to 5. The scalar properties pass straight to
 * their backing fields. The rewards list has no setter, and protobuf-net fills it in place while
 * decoding. Declaration order follows the tag numbers, but decoding matches fields by tag, not by
 * order.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOneKeyExploreResultMsg2033")]
  public partial class SOneKeyExploreResultMsg2033 : global::ProtoBuf.IExtensible
  {
    public SOneKeyExploreResultMsg2033() {}
    
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Never null: with no reward items on the wire the list is empty, and merging more data into
    /// an existing instance appends to it rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _rewards = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> rewards
    {
      get { return _rewards; }
    }
  
    private int _todayNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"todayNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int todayNum
    {
      get { return _todayNum; }
      set { _todayNum = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _wordId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"wordId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wordId
    {
      get { return _wordId; }
      set { _wordId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
