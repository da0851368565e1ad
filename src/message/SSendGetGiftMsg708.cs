/*
 * Carries three required ints, friendId, giftId and num, at tags 1 to 3 for protobuf-net; all
 * three are written even when zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendGetGiftMsg708")]
  public partial class SSendGetGiftMsg708 : global::ProtoBuf.IExtensible
  {
    public SSendGetGiftMsg708() {}
    
    private int _friendId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"friendId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int friendId
    {
      get { return _friendId; }
      set { _friendId = value; }
    }
    private int _giftId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"giftId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int giftId
    {
      get { return _giftId; }
      set { _giftId = value; }
    }
    /// <summary>
    /// No range is enforced here; a zero or negative num passes through serialization unchanged,
    /// with negatives taking ten varint bytes.
    /// </summary>
    private int _num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
