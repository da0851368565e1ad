/*
 * Carries a 64-bit id in field 1 and an integer index in field 2 of the protobuf-net contract
 * CGetLuckCarRewardMsg10032; both are required, and unknown fields go to the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetLuckCarRewardMsg10032")]
  public partial class CGetLuckCarRewardMsg10032 : global::ProtoBuf.IExtensible
  {
    public CGetLuckCarRewardMsg10032() {}
    
    /// <summary>
    /// A long, unlike the int fields elsewhere, so ids above 2147483647 fit. As a two's-complement
    /// varint, 127 takes one byte and any negative id takes ten.
    /// </summary>
    private long _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Required, so index 0 is still sent; nothing here checks it against any range.
    /// </summary>
    private int _index;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
