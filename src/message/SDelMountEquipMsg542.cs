/*
 * Pairs a required int, bagType at tag 1, with an optional string, mountEquip at tag 2, in a
 * protobuf-net contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDelMountEquipMsg542")]
  public partial class SDelMountEquipMsg542 : global::ProtoBuf.IExtensible
  {
    public SDelMountEquipMsg542() {}
    
    private int _bagType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    /// <summary>
    /// The field starts as an empty string, and DefaultValue("") matches it, so protobuf-net omits
    /// the field while it is still empty. A non-empty value goes out as key byte 18 followed by its
    /// length-prefixed UTF-8 bytes.
    /// </summary>
    private string _mountEquip = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"mountEquip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mountEquip
    {
      get { return _mountEquip; }
      set { _mountEquip = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
