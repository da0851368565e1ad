/*
 * Pairs an optional FriendData with a required int type, tags 1 and 2, in a protobuf-net message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddFriendResultMsg275")]
  public partial class SAddFriendResultMsg275 : global::ProtoBuf.IExtensible
  {
    public SAddFriendResultMsg275() {}
    
    private FriendData _applyData = null;
    /// <summary>
    /// applyData may be absent from the data, which leaves it null after reading, while type is
    /// always present, so type can be read even when no FriendData was sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"applyData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public FriendData applyData
    {
      get { return _applyData; }
      set { _applyData = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
