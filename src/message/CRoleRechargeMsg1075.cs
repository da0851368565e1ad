/*
 * Protobuf-net request contract with five required ints, growthCard, oneKeyBuy, rechargeExte,
 * rechargeId and type, as fields 1 to 5. Each is written on every serialization, even when 0, so
 * the receiver always gets all five.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRoleRechargeMsg1075")]
  public partial class CRoleRechargeMsg1075 : global::ProtoBuf.IExtensible
  {
    public CRoleRechargeMsg1075() {}
    
    private int _growthCard;
    /// <summary>
    /// Field numbers, not names, identify members on the wire. Renumbering or reordering them
    /// breaks compatibility with peers built against this layout.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"growthCard", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int growthCard
    {
      get { return _growthCard; }
      set { _growthCard = value; }
    }
    private int _oneKeyBuy;
    /// <summary>
    /// Varint-encoded like the rest. A required 0 costs two bytes here, one for the tag and one for
    /// the value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"oneKeyBuy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int oneKeyBuy
    {
      get { return _oneKeyBuy; }
      set { _oneKeyBuy = value; }
    }
    private int _rechargeExte;
    /// <summary>
    /// Encoded as a twos-complement varint, so a negative rechargeExte would take ten bytes plus
    /// its tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rechargeExte", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rechargeExte
    {
      get { return _rechargeExte; }
      set { _rechargeExte = value; }
    }
    private int _rechargeId;
    /// <summary>
    /// Required, so rechargeId is sent even at 0. A receiver cannot tell an explicit 0 from an
    /// unset value by looking at the field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rechargeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rechargeId
    {
      get { return _rechargeId; }
      set { _rechargeId = value; }
    }
    private int _type;
    /// <summary>
    /// Field 5 is the last declared member; later additions need new, unused field numbers.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
