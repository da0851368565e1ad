/*
 * Wraps one optional nested Cele2Info at protobuf-net tag 1, so the whole message is that one
 * value or nothing.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SupdateCele2Msg10020")]
  public partial class SupdateCele2Msg10020 : global::ProtoBuf.IExtensible
  {
    public SupdateCele2Msg10020() {}
    
    /// <summary>
    /// Null by default, and protobuf-net writes nothing for a null member, so an empty instance
    /// encodes to no bytes beyond any kept unknown fields.
    /// </summary>
    private Cele2Info _cele2 = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cele2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cele2Info cele2
    {
      get { return _cele2; }
      set { _cele2 = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
