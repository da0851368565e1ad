/*
 * Pairs a required int, infoType at tag 1, with two optional nested messages: memberInfo, of type
 * DragonGroupMemberInfoTab, and swornInfo, of type SwornTasbInfo.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDragonGroupSortInfo827")]
  public partial class SDragonGroupSortInfo827 : global::ProtoBuf.IExtensible
  {
    public SDragonGroupSortInfo827() {}
    
    private int _infoType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"infoType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int infoType
    {
      get { return _infoType; }
      set { _infoType = value; }
    }
    /// <summary>
    /// Both nested fields default to null, and either, both or neither may be present. Nothing in
    /// this class ties their presence to infoType.
    /// </summary>
    private DragonGroupMemberInfoTab _memberInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"memberInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public DragonGroupMemberInfoTab memberInfo
    {
      get { return _memberInfo; }
      set { _memberInfo = value; }
    }
    /// <summary>
    /// Written as key byte 26 plus a length prefix when not null.
    /// </summary>
    private SwornTasbInfo _swornInfo = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"swornInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SwornTasbInfo swornInfo
    {
      get { return _swornInfo; }
      set { _swornInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
