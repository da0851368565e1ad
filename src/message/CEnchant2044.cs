/*
 * Couples an optional string equipment id with a required integer stone id in a protobuf-net
 * message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEnchant2044")]
  public partial class CEnchant2044 : global::ProtoBuf.IExtensible
  {
    public CEnchant2044() {}
    
    /// <summary>
    /// Because the default is "", an empty id is skipped on the wire and reads back as "".
    /// </summary>
    private string _equipId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string equipId
    {
      get { return _equipId; }
      set { _equipId = value; }
    }
    private int _stoneId;
    /// <summary>
    /// A required varint under tag 2, with header 0x10. It is sent even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"stoneId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int stoneId
    {
      get { return _stoneId; }
      set { _stoneId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
