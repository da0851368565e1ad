namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateBattleRelationMsg737")]
  public partial class SUpdateBattleRelationMsg737 : global::ProtoBuf.IExtensible
  {
    public SUpdateBattleRelationMsg737() {}
    
    /// <summary>
    /// Held as a raw int, and this class defines no allowed values, so any int passes through.
    /// </summary>
    private int _battleRelation;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleRelation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battleRelation
    {
      get { return _battleRelation; }
      set { _battleRelation = value; }
    }
    private int _spriteId;
    /// <summary>
    /// Field number 2 identifies this value on the wire. Swapping numbers with battleRelation would
    /// silently exchange the two values on decode.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
