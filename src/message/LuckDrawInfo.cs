/*
 * Carries four values as a protobuf-net contract: three required scalars that are written on every
 * serialization, and one repeated integer list. Unknown fields read from the wire are kept in the
 * extension object, so a round trip does not drop them.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LuckDrawInfo")]
  public partial class LuckDrawInfo : global::ProtoBuf.IExtensible
  {
    public LuckDrawInfo() {}
    
    private int _luckScore;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"luckScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int luckScore
    {
      get { return _luckScore; }
      set { _luckScore = value; }
    }
    /// <summary>
    /// Encoded as a 64-bit varint. Because the member is required, a value of 0 still costs two
    /// bytes: key 0x10 plus 0x00.
    /// </summary>
    private long _freeRemainTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"freeRemainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long freeRemainTime
    {
      get { return _freeRemainTime; }
      set { _freeRemainTime = value; }
    }
    /// <summary>
    /// The list is created with the instance and has no setter, so the reader fills it by
    /// appending, and deserializing into an instance that already holds items adds to them.
    /// Elements are written unpacked, each with its own key: [5, 7] becomes 0x18 0x05 0x18 0x07.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _rewardReceived = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"rewardReceived", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> rewardReceived
    {
      get { return _rewardReceived; }
    }
  
    private int _rankScore;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rankScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankScore
    {
      get { return _rankScore; }
      set { _rankScore = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
