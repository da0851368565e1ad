/*
 * Carries eight protobuf fields: four optional strings, two required booleans, one required
 * integer and a repeated list of nested LoginRoleInfo messages. The strings start empty and are
 * left off the wire while empty. The booleans and the integer are always written. The list exists
 * from construction, and decoding appends to it. Any tags outside 1 to 8 are kept in the extension
 * object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SLoginMsg11")]
  public partial class SLoginMsg11 : global::ProtoBuf.IExtensible
  {
    public SLoginMsg11() {}
    
    /// <summary>
    /// Each optional string uses DefaultValue(""), matching its initializer, so a missing field and
    /// an empty one read the same.
    /// </summary>
    private string _accid = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"accid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string accid
    {
      get { return _accid; }
      set { _accid = value; }
    }
    private string _errMsg = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"errMsg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string errMsg
    {
      get { return _errMsg; }
      set { _errMsg = value; }
    }
    private bool _isJumpNewInstance;
    /// <summary>
    /// Required, so the receiver always gets an explicit true or false under tag 3.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isJumpNewInstance", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isJumpNewInstance
    {
      get { return _isJumpNewInstance; }
      set { _isJumpNewInstance = value; }
    }
    private string _loginKey = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"loginKey", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string loginKey
    {
      get { return _loginKey; }
      set { _loginKey = value; }
    }
    /// <summary>
    /// Repeated under tag 5: two roles are written as two tag-5 entries in list order, and an empty
    /// list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<LoginRoleInfo> _roles = new global::System.Collections.Generic.List<LoginRoleInfo>();
    [global::ProtoBuf.ProtoMember(5, Name=@"roles", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<LoginRoleInfo> roles
    {
      get { return _roles; }
    }
  
    /// <summary>
    /// Required, so false is sent explicitly and the receiver gets a definite value.
    /// </summary>
    private bool _succ;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"succ", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool succ
    {
      get { return _succ; }
      set { _succ = value; }
    }
    private string _vid = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"vid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string vid
    {
      get { return _vid; }
      set { _vid = value; }
    }
    /// <summary>
    /// Tag 8 as a plain varint; a value of 1 costs two bytes including its tag.
    /// </summary>
    private int _vvtag;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"vvtag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int vvtag
    {
      get { return _vvtag; }
      set { _vvtag = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
