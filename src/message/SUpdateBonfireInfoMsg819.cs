namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateBonfireInfoMsg819")]
  public partial class SUpdateBonfireInfoMsg819 : global::ProtoBuf.IExtensible
  {
    public SUpdateBonfireInfoMsg819() {}
    
    /// <summary>
    /// The list has only a getter and starts empty. Each FireCD is a separate field-1 entry, and
    /// decoding adds them in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FireCD> _fireCD = new global::System.Collections.Generic.List<FireCD>();
    [global::ProtoBuf.ProtoMember(1, Name=@"fireCD", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FireCD> fireCD
    {
      get { return _fireCD; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
