/*
 * Carries a single required boolean result as field 1, plus an extension store for fields not
 * declared here.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPreheatAppointmentResultMsg20037")]
  public partial class SPreheatAppointmentResultMsg20037 : global::ProtoBuf.IExtensible
  {
    public SPreheatAppointmentResultMsg20037() {}
    
    /// <summary>
    /// Required forces the field onto the wire even when false, so every serialized message
    /// contains it.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Extensible.GetExtensionObject creates this lazily when createIfMissing is true. It holds
    /// fields this contract does not know, so they are written back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
