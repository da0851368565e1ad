/*
 * Pairs two required ints, playTime under tag 1 and sourceId under tag 2, in a protobuf-net
 * contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BPlayInterfaceEffectMsg441")]
  public partial class BPlayInterfaceEffectMsg441 : global::ProtoBuf.IExtensible
  {
    public BPlayInterfaceEffectMsg441() {}
    
    private int _playTime;
    /// <summary>
    /// playTime has no unit in the contract; both fields are always written, so a serialized
    /// message is at least four bytes (two tags and two one-byte values at 0).
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"playTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int playTime
    {
      get { return _playTime; }
      set { _playTime = value; }
    }
    private int _sourceId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sourceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sourceId
    {
      get { return _sourceId; }
      set { _sourceId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
