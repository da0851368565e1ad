/*
 * Protobuf-net request contract carrying one int, petId, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestSinglePetWarMsg2342")]
  public partial class CRequestSinglePetWarMsg2342 : global::ProtoBuf.IExtensible
  {
    public CRequestSinglePetWarMsg2342() {}
    
    private int _petId;
    /// <summary>
    /// Required, so petId is serialized even when 0. It is a varint, so a negative value takes ten
    /// bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int petId
    {
      get { return _petId; }
      set { _petId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
