/*
 * Carries one int, reward, as required field 1 of the protobuf-net contract
 * CReceiveLuckDrawReward1547; unknown fields read in are held for reserialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReceiveLuckDrawReward1547")]
  public partial class CReceiveLuckDrawReward1547 : global::ProtoBuf.IExtensible
  {
    public CReceiveLuckDrawReward1547() {}
    
    private int _reward;
    /// <summary>
    /// Written even when 0 because IsRequired is true; the TwosComplement varint makes 127 a single
    /// byte and any negative value ten bytes.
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
