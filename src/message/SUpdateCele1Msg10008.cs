namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateCele1Msg10008")]
  public partial class SUpdateCele1Msg10008 : global::ProtoBuf.IExtensible
  {
    public SUpdateCele1Msg10008() {}
    
    /// <summary>
    /// Stays null when field 1 is missing on the wire, so readers must check it before use.
    /// </summary>
    private Cele1Info _cele1 = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cele1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cele1Info cele1
    {
      get { return _cele1; }
      set { _cele1 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
