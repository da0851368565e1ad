/*
 * Packs four required ints, gatherNum, lastTime, unionId and worldId, into a flat protobuf-net
 * message with no lists or nested messages.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEnterUnionBaseMsg590")]
  public partial class SEnterUnionBaseMsg590 : global::ProtoBuf.IExtensible
  {
    public SEnterUnionBaseMsg590() {}
    
    /// <summary>
    /// The four fields use numbers 1 to 4 with the varint wire type, so their key bytes are 0x08,
    /// 0x10, 0x18 and 0x20.
    /// </summary>
    private int _gatherNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gatherNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gatherNum
    {
      get { return _gatherNum; }
      set { _gatherNum = value; }
    }
    /// <summary>
    /// lastTime is an int here, unlike the long time fields in other messages, so it cannot hold
    /// values above 2147483647.
    /// </summary>
    private int _lastTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastTime
    {
      get { return _lastTime; }
      set { _lastTime = value; }
    }
    private int _unionId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private int _worldId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int worldId
    {
      get { return _worldId; }
      set { _worldId = value; }
    }
    /// <summary>
    /// Unknown fields read from the wire are kept here and written back out on re-encoding.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
