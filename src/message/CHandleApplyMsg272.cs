/*
 * Protobuf-net contract pairing two required integers, handleType at tag 1 and roleId at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CHandleApplyMsg272")]
  public partial class CHandleApplyMsg272 : global::ProtoBuf.IExtensible
  {
    public CHandleApplyMsg272() {}
    
    /// <summary>
    /// No range is enforced here, so any int is accepted; negative values cost ten bytes because
    /// TwosComplement does not zigzag.
    /// </summary>
    private int _handleType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"handleType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int handleType
    {
      get { return _handleType; }
      set { _handleType = value; }
    }
    /// <summary>
    /// Key byte 10 marks tag 2, so a roleId of 7 encodes as 10 07.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
