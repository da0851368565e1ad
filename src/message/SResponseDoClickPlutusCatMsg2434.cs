/*
 * Carries two lists, PlutusCatRecord entries as field 1 and ItemInfo entries as field 2, plus four
 * required scalars in fields 3 to 6: hitIndex, lastDoNum, the bool result and returnItemNum. Every
 * scalar is written on each serialization, so a receiver reads 0 or false when the sender left one
 * unset. Field numbers must match the peer, because only numbers, not names, travel on the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseDoClickPlutusCatMsg2434")]
  public partial class SResponseDoClickPlutusCatMsg2434 : global::ProtoBuf.IExtensible
  {
    public SResponseDoClickPlutusCatMsg2434() {}
    
    /// <summary>
    /// Repeated field 1, holding the same PlutusCatRecord type and number as field 1 of
    /// SResponsePlutusCatMsg2432.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PlutusCatRecord> _PlutusRecord = new global::System.Collections.Generic.List<PlutusCatRecord>();
    [global::ProtoBuf.ProtoMember(1, Name=@"PlutusRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PlutusCatRecord> PlutusRecord
    {
      get { return _PlutusRecord; }
    }
  
    /// <summary>
    /// Repeated field 2, kept apart from the records list, so the two counts are independent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ItemInfo> _costItem = new global::System.Collections.Generic.List<ItemInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"costItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ItemInfo> costItem
    {
      get { return _costItem; }
    }
  
    private int _hitIndex;
    /// <summary>
    /// Carried as a plain int with no range check in this type; a negative value encodes as a
    /// ten-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"hitIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int hitIndex
    {
      get { return _hitIndex; }
      set { _hitIndex = value; }
    }
    private int _lastDoNum;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"lastDoNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int lastDoNum
    {
      get { return _lastDoNum; }
      set { _lastDoNum = value; }
    }
    private bool _result;
    /// <summary>
    /// A bool in the default data format is a varint of 0 or 1, and because the field is required,
    /// false is written too.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _returnItemNum;
    /// <summary>
    /// Required like the other scalars, so 0 is sent explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"returnItemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int returnItemNum
    {
      get { return _returnItemNum; }
      set { _returnItemNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Returns null when no store exists and createIfMissing is false; otherwise it returns the
    /// store held in extensionObject, creating it first if needed.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
