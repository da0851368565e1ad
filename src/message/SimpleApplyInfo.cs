/*
 * Describes one application entry as a protobuf-net contract: five required integers at tags 1 to
 * 5 and an optional string at tag 6. The integers are always written. The string is left out while
 * it equals its default.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SimpleApplyInfo")]
  public partial class SimpleApplyInfo : global::ProtoBuf.IExtensible
  {
    public SimpleApplyInfo() {}
    
    /// <summary>
    /// Any value carried here must fit in 32 bits, unlike the long members of SimpleFriendData.
    /// </summary>
    private int _whenSecretLove;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"whenSecretLove", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int whenSecretLove
    {
      get { return _whenSecretLove; }
      set { _whenSecretLove = value; }
    }
    private int _whenApply;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"whenApply", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int whenApply
    {
      get { return _whenApply; }
      set { _whenApply = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private int _ring;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"ring", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ring
    {
      get { return _ring; }
      set { _ring = value; }
    }
    /// <summary>
    /// An int code rather than a bool; with TwosComplement, a value of 1 goes out as 0x28 0x01.
    /// </summary>
    private int _readState;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"readState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int readState
    {
      get { return _readState; }
      set { _readState = value; }
    }
    /// <summary>
    /// Omitted on write while it equals its declared default, and passed through as text with no
    /// length limit in this type.
    /// </summary>
    private string _contactWord = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"contactWord", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string contactWord
    {
      get { return _contactWord; }
      set { _contactWord = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
