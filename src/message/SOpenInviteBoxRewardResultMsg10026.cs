/*
 * Holds a single required boolean state as protobuf field 1, encoded in two bytes: the tag and a
 * varint 0 or 1. Unmatched wire fields are kept by the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOpenInviteBoxRewardResultMsg10026")]
  public partial class SOpenInviteBoxRewardResultMsg10026 : global::ProtoBuf.IExtensible
  {
    public SOpenInviteBoxRewardResultMsg10026() {}
    
    private bool _state;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool state
    {
      get { return _state; }
      set { _state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
