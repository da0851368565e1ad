/*
 * Holds one role's counters plus its id and name as a protobuf-net message. The four ints are
 * written even when zero; the name is written only when it differs from its default.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"UnionPartyActiveInfo")]
  public partial class UnionPartyActiveInfo : global::ProtoBuf.IExtensible
  {
    public UnionPartyActiveInfo() {}
    
    private int _activeNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activeNum
    {
      get { return _activeNum; }
      set { _activeNum = value; }
    }
    private int _fireNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"fireNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fireNum
    {
      get { return _fireNum; }
      set { _fireNum = value; }
    }
    private int _questionNum;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"questionNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int questionNum
    {
      get { return _questionNum; }
      set { _questionNum = value; }
    }
    /// <summary>
    /// Required, so a roleId of 0 is still sent and cannot be told apart from an unset id.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// DefaultValue("") makes protobuf-net skip this field when it equals "". A message without tag
    /// 5 then reads back as "", not null. A null assigned here is also left unwritten.
    /// </summary>
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
