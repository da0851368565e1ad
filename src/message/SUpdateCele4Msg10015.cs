namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateCele4Msg10015")]
  public partial class SUpdateCele4Msg10015 : global::ProtoBuf.IExtensible
  {
    public SUpdateCele4Msg10015() {}
    
    /// <summary>
    /// Stays null when nothing arrives for field 1, so code reading cele4 must handle null first.
    /// </summary>
    private Cele4Info _cele4 = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cele4", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cele4Info cele4
    {
      get { return _cele4; }
      set { _cele4 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
