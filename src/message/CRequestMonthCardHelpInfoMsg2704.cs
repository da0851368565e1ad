/*
 * Protobuf-net request contract carrying one int, helpId, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestMonthCardHelpInfoMsg2704")]
  public partial class CRequestMonthCardHelpInfoMsg2704 : global::ProtoBuf.IExtensible
  {
    public CRequestMonthCardHelpInfoMsg2704() {}
    
    private int _helpId;
    /// <summary>
    /// Required, so field 1 appears in every serialized message, including when helpId is 0. It is
    /// a varint, so -1 would cost ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"helpId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int helpId
    {
      get { return _helpId; }
      set { _helpId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
