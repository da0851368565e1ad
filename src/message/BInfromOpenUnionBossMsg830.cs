/*
 * Carries a single required int, openerId, under tag 1 in a protobuf-net contract, so even an id
 * of 0 is sent as the two bytes 0x08 0x00.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BInfromOpenUnionBossMsg830")]
  public partial class BInfromOpenUnionBossMsg830 : global::ProtoBuf.IExtensible
  {
    public BInfromOpenUnionBossMsg830() {}
    
    private int _openerId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"openerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int openerId
    {
      get { return _openerId; }
      set { _openerId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Lazily holds fields whose tags this contract lacks.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
