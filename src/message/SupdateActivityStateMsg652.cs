/*
 * Wraps a single repeated field of ActivityInfo entries at tag 1 as a protobuf-net contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SupdateActivityStateMsg652")]
  public partial class SupdateActivityStateMsg652 : global::ProtoBuf.IExtensible
  {
    public SupdateActivityStateMsg652() {}
    
    /// <summary>
    /// Readonly and never null; each entry is written under key byte 0x0A, and an empty list yields
    /// a message with no fields.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ActivityInfo> _activityInfo = new global::System.Collections.Generic.List<ActivityInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"activityInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ActivityInfo> activityInfo
    {
      get { return _activityInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
