namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseAntiqueSellMsg576")]
  public partial class SResponseAntiqueSellMsg576 : global::ProtoBuf.IExtensible
  {
    public SResponseAntiqueSellMsg576() {}
    
    private int _MsgID;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"MsgID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int MsgID
    {
      get { return _MsgID; }
      set { _MsgID = value; }
    }
    private readonly global::System.Collections.Generic.List<int> _npcServiceInfo = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"npcServiceInfo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> npcServiceInfo
    {
      get { return _npcServiceInfo; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _sellRecord = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"sellRecord", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> sellRecord
    {
      get { return _sellRecord; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
