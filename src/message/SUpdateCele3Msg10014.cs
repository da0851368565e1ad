namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateCele3Msg10014")]
  public partial class SUpdateCele3Msg10014 : global::ProtoBuf.IExtensible
  {
    public SUpdateCele3Msg10014() {}
    
    /// <summary>
    /// Null after construction and after decoding a payload without field 1, so check it before
    /// dereferencing.
    /// </summary>
    private Cele3Info _cele3 = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cele3", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cele3Info cele3
    {
      get { return _cele3; }
      set { _cele3 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
