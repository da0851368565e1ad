namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionPartyActiveListMsg817")]
  public partial class SUnionPartyActiveListMsg817 : global::ProtoBuf.IExtensible
  {
    public SUnionPartyActiveListMsg817() {}
    
    /// <summary>
    /// The list has only a getter, so its contents are changed with Clear and Add. An absent field
    /// on the wire yields an empty list, never null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionPartyActiveInfo> _unionPartyActiveInfo = new global::System.Collections.Generic.List<UnionPartyActiveInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"unionPartyActiveInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionPartyActiveInfo> unionPartyActiveInfo
    {
      get { return _unionPartyActiveInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
