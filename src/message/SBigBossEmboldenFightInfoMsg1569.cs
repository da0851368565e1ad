/*
 * Carries one required integer under tag 1 as a protobuf-net contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBigBossEmboldenFightInfoMsg1569")]
  public partial class SBigBossEmboldenFightInfoMsg1569 : global::ProtoBuf.IExtensible
  {
    public SBigBossEmboldenFightInfoMsg1569() {}
    
    private int _emboldenCount;
    /// <summary>
    /// Written even when zero because it is required. Values from 0 to 127 fit in a single varint
    /// byte, and 128 needs two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"emboldenCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int emboldenCount
    {
      get { return _emboldenCount; }
      set { _emboldenCount = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Hands protobuf-net this instance's extension store, which holds tags this class does not
    /// declare.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
