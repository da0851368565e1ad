/*
 * Holds one required int, partyResidueTime, under tag 1 in a protobuf-net contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BOpenUnionPartyMsg815")]
  public partial class BOpenUnionPartyMsg815 : global::ProtoBuf.IExtensible
  {
    public BOpenUnionPartyMsg815() {}
    
    private int _partyResidueTime;
    /// <summary>
    /// Always sent, even at 0; as a varint, a value such as 600 takes two bytes (0xD8 0x04) and a
    /// negative one takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"partyResidueTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int partyResidueTime
    {
      get { return _partyResidueTime; }
      set { _partyResidueTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
