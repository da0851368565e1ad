/*
 * Carries an enchant result: a required battlepower value and a list of EquipItemPropInfo entries.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EnchantResult")]
  public partial class EnchantResult : global::ProtoBuf.IExtensible
  {
    public EnchantResult() {}
    
    /// <summary>
    /// This is a required int, so it is written even when it is 0.
    /// </summary>
    private int _battlepower;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battlepower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int battlepower
    {
      get { return _battlepower; }
      set { _battlepower = value; }
    }
    /// <summary>
    /// This is repeated under tag 2 and filled by appending during decoding. With no entries,
    /// nothing is written and the list stays empty rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<EquipItemPropInfo> _prop = new global::System.Collections.Generic.List<EquipItemPropInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"prop", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<EquipItemPropInfo> prop
    {
      get { return _prop; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
