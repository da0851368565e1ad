/*
 * Holds one required integer for protobuf-net serialization. Any fields read from the wire that
 * the contract does not declare are kept in the extension object and written back out later.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CComplexGhostPet1220")]
  public partial class CComplexGhostPet1220 : global::ProtoBuf.IExtensible
  {
    public CComplexGhostPet1220() {}
    
    private int _ghostPetModelId;
    /// <summary>
    /// This is tag 1, encoded as a varint. IsRequired makes protobuf-net emit it even when it is 0,
    /// so a value of 5 costs two bytes: 0x08 0x05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ghostPetModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ghostPetModelId
    {
      get { return _ghostPetModelId; }
      set { _ghostPetModelId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
