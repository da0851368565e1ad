/*
 * Defines a protobuf-net contract with a required int errorTxtId under tag 1, an optional
 * LoginRoleInfo info under tag 2 and a required bool success under tag 3. Only info can be missing
 * from the encoding.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCreateRoleResultMsg13")]
  public partial class SCreateRoleResultMsg13 : global::ProtoBuf.IExtensible
  {
    public SCreateRoleResultMsg13() {}
    
    private int _errorTxtId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"errorTxtId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int errorTxtId
    {
      get { return _errorTxtId; }
      set { _errorTxtId = value; }
    }
    private LoginRoleInfo _info = null;
    /// <summary>
    /// Starts null and is not required, so a null value is not written, and a read without tag 2
    /// leaves it null whatever success holds.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public LoginRoleInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private bool _success;
    /// <summary>
    /// Required, so false is still written as 0x18 0x00.
    /// </summary>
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
