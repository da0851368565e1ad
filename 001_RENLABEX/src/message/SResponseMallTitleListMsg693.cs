namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseMallTitleListMsg693")]
  public partial class SResponseMallTitleListMsg693 : global::ProtoBuf.IExtensible
  {
    public SResponseMallTitleListMsg693() {}
    
    private readonly global::System.Collections.Generic.List<int> _menuInfo = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"menuInfo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> menuInfo
    {
      get { return _menuInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
