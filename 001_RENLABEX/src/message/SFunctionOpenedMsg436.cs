namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SFunctionOpenedMsg436")]
  public partial class SFunctionOpenedMsg436 : global::ProtoBuf.IExtensible
  {
    public SFunctionOpenedMsg436() {}
    
    private readonly global::System.Collections.Generic.List<int> _functionData = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"functionData", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> functionData
    {
      get { return _functionData; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
