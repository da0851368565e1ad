/*
 * Defines a protobuf-net contract carrying one required bool beAttack under tag 1, plus an
 * extension store for unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDartCarBeAttackMsg1027")]
  public partial class SDartCarBeAttackMsg1027 : global::ProtoBuf.IExtensible
  {
    public SDartCarBeAttackMsg1027() {}
    
    private bool _beAttack;
    /// <summary>
    /// Required, so both values are sent: true as 0x08 0x01 and false as 0x08 0x00.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"beAttack", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool beAttack
    {
      get { return _beAttack; }
      set { _beAttack = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
