/*
 * Carries two required ints, petId as protobuf field 1 and posId as field 2, plus extension
 * storage for unknown fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenPetSoulHoleMsg2339")]
  public partial class COpenPetSoulHoleMsg2339 : global::ProtoBuf.IExtensible
  {
    public COpenPetSoulHoleMsg2339() {}
    
    private int _petId;
    /// <summary>
    /// Both members are required, so each is written even when it is 0. The tag numbers, not the
    /// order of declaration, identify each value on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int petId
    {
      get { return _petId; }
      set { _petId = value; }
    }
    private int _posId;
    /// <summary>
    /// Like petId, posId is a plain varint, so a negative value takes 10 bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posId
    {
      get { return _posId; }
      set { _posId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
