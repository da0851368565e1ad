/*
 * Describes one entry as a protobuf-net contract: a nested MarryRoleBasicInfo message plus integer
 * fields and a text field. Required integers are written even when zero. The nested message is
 * left out when null, and the text is left out when it equals the empty default. Unrecognized
 * fields are retained through the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MarryApplyInfo")]
  public partial class MarryApplyInfo : global::ProtoBuf.IExtensible
  {
    public MarryApplyInfo() {}
    
    /// <summary>
    /// Null by default, and when null nothing is written for field 1. After reading a message
    /// without that field the property stays null, so callers must check it before use.
    /// </summary>
    private MarryRoleBasicInfo _basicInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"basicInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MarryRoleBasicInfo basicInfo
    {
      get { return _basicInfo; }
      set { _basicInfo = value; }
    }
    private int _ring;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ring", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ring
    {
      get { return _ring; }
      set { _ring = value; }
    }
    private int _readState;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"readState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int readState
    {
      get { return _readState; }
      set { _readState = value; }
    }
    private int _whenApply;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"whenApply", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int whenApply
    {
      get { return _whenApply; }
      set { _whenApply = value; }
    }
    /// <summary>
    /// Because the default is "" and the member is optional, an empty string is not written.
    /// Reading then leaves the initial "" in place rather than null.
    /// </summary>
    private string _contactWord = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"contactWord", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string contactWord
    {
      get { return _contactWord; }
      set { _contactWord = value; }
    }
    private int _whenSecretLove;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"whenSecretLove", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int whenSecretLove
    {
      get { return _whenSecretLove; }
      set { _whenSecretLove = value; }
    }
    /// <summary>
    /// Holds fields whose numbers are not declared here. protobuf-net creates it only when
    /// GetExtensionObject is called with createIfMissing true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
