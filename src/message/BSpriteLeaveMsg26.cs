/*
 * Declares a protobuf-net contract holding one required int, spriteId at tag 1, which is written
 * even when 0. Unknown tags read from the stream are kept in the extension object for
 * re-serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BSpriteLeaveMsg26")]
  public class BSpriteLeaveMsg26 : global::ProtoBuf.IExtensible
  {
    public BSpriteLeaveMsg26() {}
    
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
