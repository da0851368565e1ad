namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionPropListMsg1408")]
  public partial class SUnionPropListMsg1408 : global::ProtoBuf.IExtensible
  {
    public SUnionPropListMsg1408() {}
    
    /// <summary>
    /// Each element is written as a separate length-delimited entry. Deserializing into an instance
    /// that already holds entries adds to them rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionTechnologyInfo> _unionTechnologyInfo = new global::System.Collections.Generic.List<UnionTechnologyInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"unionTechnologyInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionTechnologyInfo> unionTechnologyInfo
    {
      get { return _unionTechnologyInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
