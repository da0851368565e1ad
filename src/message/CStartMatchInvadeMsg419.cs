/*
 * Protobuf-net contract carrying one required int, invadeType, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CStartMatchInvadeMsg419")]
  public partial class CStartMatchInvadeMsg419 : global::ProtoBuf.IExtensible
  {
    public CStartMatchInvadeMsg419() {}
    
    private int _invadeType;
    /// <summary>
    /// invadeType is written as a plain varint even at zero, so a default instance still sends 0. A
    /// negative invadeType would be sign-extended to ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"invadeType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int invadeType
    {
      get { return _invadeType; }
      set { _invadeType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
