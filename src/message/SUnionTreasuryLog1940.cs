namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionTreasuryLog1940")]
  public partial class SUnionTreasuryLog1940 : global::ProtoBuf.IExtensible
  {
    public SUnionTreasuryLog1940() {}
    
    /// <summary>
    /// A readonly field with no setter, so deserializing adds records to this list. When no records
    /// arrive, it is empty rather than null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UnionTreasuryLog> _log = new global::System.Collections.Generic.List<UnionTreasuryLog>();
    [global::ProtoBuf.ProtoMember(1, Name=@"log", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UnionTreasuryLog> log
    {
      get { return _log; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
