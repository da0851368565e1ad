/*
 * Holds two required integers and three required 64-bit values as a protobuf-net contract at tags
 * 1 to 5, all of which are always written.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SimpleFriendData")]
  public partial class SimpleFriendData : global::ProtoBuf.IExtensible
  {
    public SimpleFriendData() {}
    
    /// <summary>
    /// Stored as an int and written under tag byte 0x08 even when zero.
    /// </summary>
    private int _friend;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"friend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int friend
    {
      get { return _friend; }
      set { _friend = value; }
    }
    private int _favor;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"favor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int favor
    {
      get { return _favor; }
      set { _favor = value; }
    }
    /// <summary>
    /// Kept as long, so values beyond 2,147,483,647 fit; a value of 300 still encodes as two varint
    /// bytes, 0xAC 0x02, after tag byte 0x18.
    /// </summary>
    private long _remainApplyTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"remainApplyTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long remainApplyTime
    {
      get { return _remainApplyTime; }
      set { _remainApplyTime = value; }
    }
    /// <summary>
    /// Uses the same long encoding as the member above; this value and the one at tag 5 are
    /// separate fields, and nothing here keeps them in step.
    /// </summary>
    private long _secretLoveTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"secretLoveTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long secretLoveTime
    {
      get { return _secretLoveTime; }
      set { _secretLoveTime = value; }
    }
    private long _secretLoveOtherTime;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"secretLoveOtherTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long secretLoveOtherTime
    {
      get { return _secretLoveOtherTime; }
      set { _secretLoveOtherTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
