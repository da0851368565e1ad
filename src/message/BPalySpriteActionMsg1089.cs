/*
 * Names an action for a sprite: an optional string actionId under tag 1 and a required int
 * spriteId under tag 2, via protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BPalySpriteActionMsg1089")]
  public partial class BPalySpriteActionMsg1089 : global::ProtoBuf.IExtensible
  {
    public BPalySpriteActionMsg1089() {}
    
    /// <summary>
    /// actionId is a string, not an int, and starts as "", which DefaultValue marks as the default,
    /// so an empty id is not written and reads back as "".
    /// </summary>
    private string _actionId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actionId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string actionId
    {
      get { return _actionId; }
      set { _actionId = value; }
    }
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
