/*
 * Bundles three required integers with a repeated integer list as a protobuf-net contract; the
 * scalars are always written, while the list contributes one tag-3 entry per element and nothing
 * when empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRemoveFriendResultMsg268")]
  public partial class SRemoveFriendResultMsg268 : global::ProtoBuf.IExtensible
  {
    public SRemoveFriendResultMsg268() {}
    
    private int _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Without IsPacked, each integer is written as a separate tagged varint rather than one
    /// length-prefixed block; reading appends to this same list, so merging into an instance that
    /// already has items adds to them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _roleIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"roleIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> roleIds
    {
      get { return _roleIds; }
    }
  
    /// <summary>
    /// Tag 4 comes after the list's tag 3; tag numbers, not declaration order, fix the wire layout.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
