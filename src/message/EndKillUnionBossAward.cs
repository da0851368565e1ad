/*
 * Carries three integers, an item id, a count and a type code, as a protobuf-net message with wire
 * fields numbered 1 to 3. Fields read from the wire that this class does not declare go into an
 * extension store, so a decode followed by an encode does not drop them.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EndKillUnionBossAward")]
  public partial class EndKillUnionBossAward : global::ProtoBuf.IExtensible
  {
    public EndKillUnionBossAward() {}
    
    private int _itemId;
    /// <summary>
    /// Tag 1, not the property name, binds this value on the wire. IsRequired makes protobuf-net
    /// write it even when it is zero.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private int _num;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
