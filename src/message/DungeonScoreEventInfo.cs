/*
 * Declares no fields. Any tags received are therefore kept only in the extension object and
 * written back out unchanged on re-serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DungeonScoreEventInfo")]
  public partial class DungeonScoreEventInfo : global::ProtoBuf.IExtensible
  {
    public DungeonScoreEventInfo() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
