/*
 * Wraps a required bool flag and a required roleId integer as a protobuf-net contract with tags 1
 * and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRemoveFollowBabyMsg2712")]
  public partial class SRemoveFollowBabyMsg2712 : global::ProtoBuf.IExtensible
  {
    public SRemoveFollowBabyMsg2712() {}
    
    private bool _isRemove;
    /// <summary>
    /// Because it is required, the stream always carries tag 1 for this value, false included.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isRemove", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isRemove
    {
      get { return _isRemove; }
      set { _isRemove = value; }
    }
    private int _roleId;
    /// <summary>
    /// TwosComplement uses plain varint encoding, so a negative roleId costs ten bytes on the wire.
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
