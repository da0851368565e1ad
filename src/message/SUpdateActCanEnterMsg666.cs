namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateActCanEnterMsg666")]
  public partial class SUpdateActCanEnterMsg666 : global::ProtoBuf.IExtensible
  {
    public SUpdateActCanEnterMsg666() {}
    
    /// <summary>
    /// The list object stays the same for the instance's lifetime. An empty list writes nothing for
    /// this field, and reading code can iterate it without a null check.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UpdateActCanEnterInfo> _actStateInfo = new global::System.Collections.Generic.List<UpdateActCanEnterInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"actStateInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UpdateActCanEnterInfo> actStateInfo
    {
      get { return _actStateInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
