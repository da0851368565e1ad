/*
 * Wraps a repeated list of DragonGroupMemberInfo entries under tag 1, so the whole roster travels
 * as one message.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DragonGroupMemberInfoTab")]
  public partial class DragonGroupMemberInfoTab : global::ProtoBuf.IExtensible
  {
    public DragonGroupMemberInfoTab() {}
    
    /// <summary>
    /// The list is readonly and exposed only through a getter, so the deserializer adds decoded
    /// entries to this existing list. An empty list writes nothing for tag 1 and reads back as
    /// empty, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DragonGroupMemberInfo> _memberlist = new global::System.Collections.Generic.List<DragonGroupMemberInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"memberlist", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DragonGroupMemberInfo> memberlist
    {
      get { return _memberlist; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
