/*
 * Declares a protobuf-net contract with four required ints, consumeTime, countDownTime,
 * curCircleNum and parkourActivityId, under tags 1 to 4.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateParkourInstanceProgressMsg20109")]
  public partial class SUpdateParkourInstanceProgressMsg20109 : global::ProtoBuf.IExtensible
  {
    public SUpdateParkourInstanceProgressMsg20109() {}
    
    private int _consumeTime;
    /// <summary>
    /// Every field is required, so each is written on every serialization; a message with all four
    /// at zero still costs eight bytes, one key and one zero byte per field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"consumeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int consumeTime
    {
      get { return _consumeTime; }
      set { _consumeTime = value; }
    }
    private int _countDownTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"countDownTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int countDownTime
    {
      get { return _countDownTime; }
      set { _countDownTime = value; }
    }
    private int _curCircleNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"curCircleNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curCircleNum
    {
      get { return _curCircleNum; }
      set { _curCircleNum = value; }
    }
    private int _parkourActivityId;
    /// <summary>
    /// The tag, not the property order or name, identifies each value on the wire, so a new field
    /// needs an unused tag such as 5 rather than renumbering these.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"parkourActivityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int parkourActivityId
    {
      get { return _parkourActivityId; }
      set { _parkourActivityId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
