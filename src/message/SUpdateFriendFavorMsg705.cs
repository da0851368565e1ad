/*
 * Declares a protobuf-net contract with four required ints, friendId, nowFavor, oldFavor and type,
 * and an optional string friendName, under tags 1 to 5.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateFriendFavorMsg705")]
  public partial class SUpdateFriendFavorMsg705 : global::ProtoBuf.IExtensible
  {
    public SUpdateFriendFavorMsg705() {}
    
    private int _friendId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"friendId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int friendId
    {
      get { return _friendId; }
      set { _friendId = value; }
    }
    /// <summary>
    /// Initialized to the empty string to match the DefaultValue attribute, so protobuf-net skips
    /// writing it when empty and a message without tag 2 still reads back as an empty string, not
    /// null.
    /// </summary>
    private string _friendName = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"friendName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string friendName
    {
      get { return _friendName; }
      set { _friendName = value; }
    }
    private int _nowFavor;
    /// <summary>
    /// Both favor values are required and written even when zero, so every message carries the old
    /// and new figures side by side.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nowFavor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nowFavor
    {
      get { return _nowFavor; }
      set { _nowFavor = value; }
    }
    private int _oldFavor;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"oldFavor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int oldFavor
    {
      get { return _oldFavor; }
      set { _oldFavor = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
