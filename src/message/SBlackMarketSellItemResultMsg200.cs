/*
 * Result of a sell attempt: an optional item record plus a required reason code and a required
 * success flag.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBlackMarketSellItemResultMsg200")]
  public partial class SBlackMarketSellItemResultMsg200 : global::ProtoBuf.IExtensible
  {
    public SBlackMarketSellItemResultMsg200() {}
    
    /// <summary>
    /// The item is optional and null by default. When it is null, nothing is written for field 1,
    /// and a read without field 1 leaves it null, so readers should null-check it.
    /// </summary>
    private BlackMarketItemInfo _item = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public BlackMarketItemInfo item
    {
      get { return _item; }
      set { _item = value; }
    }
    /// <summary>
    /// A plain integer code; the meaning of its values is not defined here.
    /// </summary>
    private int _reasonType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"reasonType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int reasonType
    {
      get { return _reasonType; }
      set { _reasonType = value; }
    }
    private bool _success;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool success
    {
      get { return _success; }
      set { _success = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
