/*
 * Declares no fields of its own, so it encodes to zero bytes apart from kept unknown fields. When
 * TeamTargetInfo sets it, tag 4 is written with a zero-length body.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamLadderInfo")]
  public partial class TeamLadderInfo : global::ProtoBuf.IExtensible
  {
    public TeamLadderInfo() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
