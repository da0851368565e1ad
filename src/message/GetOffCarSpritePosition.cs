/*
 * Pairs an optional position, a nested Vector2Msg on tag 1, with a required integer roleId on tag
 * 2 in a protobuf-net message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetOffCarSpritePosition")]
  public partial class GetOffCarSpritePosition : global::ProtoBuf.IExtensible
  {
    public GetOffCarSpritePosition() {}
    
    /// <summary>
    /// Starts null and is written only when set, so a receiver must handle a null position.
    /// </summary>
    private Vector2Msg _position = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg position
    {
      get { return _position; }
      set { _position = value; }
    }
    private int _roleId;
    /// <summary>
    /// roleId is required, so an id of zero is still written.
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
