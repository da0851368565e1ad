/*
 * Carries a single int, reward, as required field 1 of the protobuf-net contract
 * CReceiveEggPointReward20018, and keeps undeclared wire fields in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReceiveEggPointReward20018")]
  public partial class CReceiveEggPointReward20018 : global::ProtoBuf.IExtensible
  {
    public CReceiveEggPointReward20018() {}
    
    private int _reward;
    /// <summary>
    /// Because the field is required, a reward of 0 is still written; as a two's-complement varint,
    /// -1 takes ten bytes and 1 takes one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
