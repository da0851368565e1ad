namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SExitDrgonGroupResult835")]
  public partial class SExitDrgonGroupResult835 : global::ProtoBuf.IExtensible
  {
    public SExitDrgonGroupResult835() {}
    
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
