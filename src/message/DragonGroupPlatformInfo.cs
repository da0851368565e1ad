/*
 * Bundles two lists of DragonGroupInfo under tags 1 and 2. On the wire, only the tag number tells
 * the two lists apart.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DragonGroupPlatformInfo")]
  public partial class DragonGroupPlatformInfo : global::ProtoBuf.IExtensible
  {
    public DragonGroupPlatformInfo() {}
    
    /// <summary>
    /// Both lists start empty and are never replaced, and decoding appends each element to the list
    /// whose tag it carries. Swapping the two tag numbers would therefore swap the contents of the
    /// lists on any peer that kept the old numbers.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DragonGroupInfo> _inviteUnionList = new global::System.Collections.Generic.List<DragonGroupInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"inviteUnionList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DragonGroupInfo> inviteUnionList
    {
      get { return _inviteUnionList; }
    }
  
    private readonly global::System.Collections.Generic.List<DragonGroupInfo> _inviteFriendList = new global::System.Collections.Generic.List<DragonGroupInfo>();
    [global::ProtoBuf.ProtoMember(2, Name=@"inviteFriendList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DragonGroupInfo> inviteFriendList
    {
      get { return _inviteFriendList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
