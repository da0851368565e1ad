/*
 * Protobuf-net contract of three required ints and one optional string. The ints are always
 * written; the string is written only when it differs from "".
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"KillInfo")]
  public partial class KillInfo : global::ProtoBuf.IExtensible
  {
    public KillInfo() {}
    
    private int _num1;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"num1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num1
    {
      get { return _num1; }
      set { _num1 = value; }
    }
    private int _rank;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private int _roleId;
    /// <summary>
    /// The required int is written even when 0, so a peer can tell 0 from absent only by the tag's
    /// presence.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Starts as "", and DefaultValue("") makes protobuf-net skip writing it when empty. A message
    /// without tag 4 therefore reads back as "", not null.
    /// </summary>
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    /// <summary>
    /// Stores tags unknown to this contract.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
