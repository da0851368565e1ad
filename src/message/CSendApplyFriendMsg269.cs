/*
 * Protobuf-net contract with two required ints, indexType at tag 1 and roleId at tag 2. It shares
 * tag 1 and its type with CSendAllApplayMsg270 and adds roleId.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CSendApplyFriendMsg269")]
  public partial class CSendApplyFriendMsg269 : global::ProtoBuf.IExtensible
  {
    public CSendApplyFriendMsg269() {}
    
    private int _indexType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"indexType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int indexType
    {
      get { return _indexType; }
      set { _indexType = value; }
    }
    private int _roleId;
    /// <summary>
    /// roleId is written even when it is zero, and a negative roleId is sign-extended, costing ten
    /// bytes on the wire.
    /// </summary>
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
