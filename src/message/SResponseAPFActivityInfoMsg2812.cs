/*
 * Carries a single repeated list of CorssRankActivityInfo under tag 1. Each element is written as
 * its own length-prefixed sub-message. An empty list writes nothing, so an empty body reads back
 * as an instance with an empty list.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseAPFActivityInfoMsg2812")]
  public class SResponseAPFActivityInfoMsg2812 : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    private readonly global::System.Collections.Generic.List<CorssRankActivityInfo> _activityInfos = new global::System.Collections.Generic.List<CorssRankActivityInfo>();
    /// <summary>
    /// The property has only a getter, so callers add entries to the list created with the
    /// instance.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"activityInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CorssRankActivityInfo> activityInfos
    {
      get { return _activityInfos; }
    }
  
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
