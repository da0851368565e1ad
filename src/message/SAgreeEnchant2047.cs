/*
 * Returns a required bool result under tag 1 and an optional EnchantResult under tag 2. The nested
 * object starts as null and is omitted when null, and nothing here ties its presence to the value
 * of result.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAgreeEnchant2047")]
  public partial class SAgreeEnchant2047 : global::ProtoBuf.IExtensible
  {
    public SAgreeEnchant2047() {}
    
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private EnchantResult _enchantResult = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"enchantResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public EnchantResult enchantResult
    {
      get { return _enchantResult; }
      set { _enchantResult = value; }
    }
    /// <summary>
    /// Holds fields the contract does not declare, so they survive re-serialization.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
