/*
 * Has the same field layout as the apply-list reply: FriendData entries as repeated field 1.
 * Contract names do not travel on the wire, so the bytes of either reply decode as the other.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseBlackListMsg277")]
  public partial class SResponseBlackListMsg277 : global::ProtoBuf.IExtensible
  {
    public SResponseBlackListMsg277() {}
    
    /// <summary>
    /// The list has only a getter, so clear it before reusing the object, because merging new data
    /// adds to the existing entries.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FriendData> _blackData = new global::System.Collections.Generic.List<FriendData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"blackData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FriendData> blackData
    {
      get { return _blackData; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
