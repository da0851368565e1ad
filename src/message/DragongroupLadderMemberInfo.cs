/*
 * Describes one ladder member: job, role id, optional role name, sex and a statueLine value, each
 * under a fixed protobuf-net tag.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DragongroupLadderMemberInfo")]
  public partial class DragongroupLadderMemberInfo : global::ProtoBuf.IExtensible
  {
    public DragongroupLadderMemberInfo() {}
    
    /// <summary>
    /// Required integers like this one are written even when they are 0, so every encoded entry
    /// carries tags 1, 2, 4 and 5.
    /// </summary>
    private int _job;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int job
    {
      get { return _job; }
      set { _job = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// roleName is the only optional field here. Left at "" it is omitted, so a reader cannot tell
    /// a blank name from one that was never set.
    /// </summary>
    private string _roleName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    private int _sex;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    private int _statueLine;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"statueLine", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int statueLine
    {
      get { return _statueLine; }
      set { _statueLine = value; }
    }
    /// <summary>
    /// Keeps unrecognized tags so that they are written back out unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
