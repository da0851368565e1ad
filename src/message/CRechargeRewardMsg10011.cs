/*
 * Wraps one int, id, as required tag 1 of the protobuf-net contract CRechargeRewardMsg10011 and
 * retains any undeclared fields it reads.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRechargeRewardMsg10011")]
  public partial class CRechargeRewardMsg10011 : global::ProtoBuf.IExtensible
  {
    public CRechargeRewardMsg10011() {}
    
    private int _id;
    /// <summary>
    /// Always written, including 0; encoded as a two's-complement varint, so values from 0 to 127
    /// fit in one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
