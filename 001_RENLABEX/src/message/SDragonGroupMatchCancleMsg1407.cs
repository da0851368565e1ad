namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDragonGroupMatchCancleMsg1407")]
  public partial class SDragonGroupMatchCancleMsg1407 : global::ProtoBuf.IExtensible
  {
    public SDragonGroupMatchCancleMsg1407() {}
    
    private int _MsgID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MsgID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int MsgID
    {
      get { return _MsgID; }
      set { _MsgID = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
