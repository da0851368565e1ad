/*
 * Returns a repeated list of int rewardReceived values in field 1 and a required int rst in field
 * 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReceiveEggPointReward20010")]
  public partial class SReceiveEggPointReward20010 : global::ProtoBuf.IExtensible
  {
    public SReceiveEggPointReward20010() {}
    
    /// <summary>
    /// Written unpacked, with one tag and one varint per element. An empty list writes nothing and
    /// reads back as empty, never as null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _rewardReceived = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"rewardReceived", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> rewardReceived
    {
      get { return _rewardReceived; }
    }
  
    /// <summary>
    /// Marked required, so it is always written, even at 0.
    /// </summary>
    private int _rst;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rst
    {
      get { return _rst; }
      set { _rst = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
