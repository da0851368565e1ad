/*
 * Protobuf-net response with a single repeated list under tag 1, filled by appending to the
 * readonly list through its getter; unknown fields are kept in the extension object for round
 * trips.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseRecommendListMsg281")]
  public partial class SResponseRecommendListMsg281 : global::ProtoBuf.IExtensible
  {
    public SResponseRecommendListMsg281() {}
    
    /// <summary>
    /// Never null; an empty list emits no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FriendData> _recommendData = new global::System.Collections.Generic.List<FriendData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"recommendData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FriendData> recommendData
    {
      get { return _recommendData; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
