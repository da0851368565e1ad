namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDragonGroupSortInfo827")]
  public partial class SDragonGroupSortInfo827 : global::ProtoBuf.IExtensible
  {
    public SDragonGroupSortInfo827() {}
    
    private int _MsgID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MsgID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int MsgID
    {
      get { return _MsgID; }
      set { _MsgID = value; }
    }
    private int _infoType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"infoType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int infoType
    {
      get { return _infoType; }
      set { _infoType = value; }
    }
    private int _memberInfo;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"memberInfo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int memberInfo
    {
      get { return _memberInfo; }
      set { _memberInfo = value; }
    }
    private SwornTasbInfo _swornInfo = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"swornInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
