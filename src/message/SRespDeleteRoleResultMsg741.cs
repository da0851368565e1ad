/*
 * Returns four required integers for protobuf-net under tags 1 to 4, each written on every send
 * even when 0, with unknown incoming tags kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRespDeleteRoleResultMsg741")]
  public partial class SRespDeleteRoleResultMsg741 : global::ProtoBuf.IExtensible
  {
    public SRespDeleteRoleResultMsg741() {}
    
    /// <summary>
    /// The value is a plain 32-bit integer encoded as a varint; this class applies no date
    /// conversion to it.
    /// </summary>
    private int _dateDue;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dateDue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dateDue
    {
      get { return _dateDue; }
      set { _dateDue = value; }
    }
    private int _resultCode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Tag numbers 1 to 4 follow the alphabetical order of the field names, and that numbering, not
    /// declaration order, defines the wire layout that peers must share.
    /// </summary>
    private int _state;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
