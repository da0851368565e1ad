/*
 * Defines a protobuf-net message that mixes two repeated ItemInfo lists with a required bool and a
 * required int. Field numbers follow name order: doubleAward 1, result 2, singleAward 3, time 4.
 * The lists are get-only and filled by appending on read, so an empty list means no entries
 * arrived.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMarryInstanceDoneMsg2603")]
  public partial class SMarryInstanceDoneMsg2603 : global::ProtoBuf.IExtensible
  {
    public SMarryInstanceDoneMsg2603() {}
    
    private readonly global::System.Collections.Generic.List<ItemInfo> _doubleAward = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"doubleAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> doubleAward
    {
      get { return _doubleAward; }
    }
  
    /// <summary>
    /// Written as varint 0 or 1. Because the field is required, false is still sent.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Independent of doubleAward: the class does not relate the lengths or contents of the two
    /// lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _singleAward = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"singleAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> singleAward
    {
      get { return _singleAward; }
    }
  
    /// <summary>
    /// Plain varint int, sent even when 0.
    /// </summary>
    private int _time;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int time
    {
      get { return _time; }
      set { _time = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
