/*
 * Holds one int, equip, as required field 1 of the protobuf-net contract CReceiveAmuletEquip2057,
 * with an extension store for fields it does not declare.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReceiveAmuletEquip2057")]
  public partial class CReceiveAmuletEquip2057 : global::ProtoBuf.IExtensible
  {
    public CReceiveAmuletEquip2057() {}
    
    private int _equip;
    /// <summary>
    /// IsRequired makes protobuf-net write equip even when it is 0; TwosComplement is a plain
    /// varint, so a negative value costs ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equip
    {
      get { return _equip; }
      set { _equip = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
