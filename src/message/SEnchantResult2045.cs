/*
 * Carries a required bool, result at tag 1, an optional string, equipId at tag 2, and a repeated
 * EnchantResult list at tag 3 for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEnchantResult2045")]
  public partial class SEnchantResult2045 : global::ProtoBuf.IExtensible
  {
    public SEnchantResult2045() {}
    
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Omitted on write while it equals its default empty string, so an empty equipId and an absent
    /// one read back the same.
    /// </summary>
    private string _equipId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    /// <summary>
    /// Each EnchantResult is its own tag-3 entry with key byte 26. The list can be empty even when
    /// result is true, since nothing here links the two.
    /// </summary>
    private readonly global::System.Collections.Generic.List<EnchantResult> _enchantResult = new global::System.Collections.Generic.List<EnchantResult>();
    [global::ProtoBuf.ProtoMember(3, Name=@"enchantResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<EnchantResult> enchantResult
    {
      get { return _enchantResult; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
