namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateCele5Msg10016")]
  public partial class SUpdateCele5Msg10016 : global::ProtoBuf.IExtensible
  {
    public SUpdateCele5Msg10016() {}
    
    /// <summary>
    /// Starts null and remains null when field 1 is absent on decode, so check it before reading
    /// its members.
    /// </summary>
    private Cele5Info _cele5 = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cele5", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cele5Info cele5
    {
      get { return _cele5; }
      set { _cele5 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
