/*
 * Holds one int, boxChain, as required field 1 of the protobuf-net contract
 * CReqBoxChainMainMsg2030, with undeclared wire fields kept for reserialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqBoxChainMainMsg2030")]
  public partial class CReqBoxChainMainMsg2030 : global::ProtoBuf.IExtensible
  {
    public CReqBoxChainMainMsg2030() {}
    
    private int _boxChain;
    /// <summary>
    /// IsRequired makes protobuf-net write boxChain even when it is 0; negative values become
    /// ten-byte two's-complement varints.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"boxChain", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int boxChain
    {
      get { return _boxChain; }
      set { _boxChain = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
