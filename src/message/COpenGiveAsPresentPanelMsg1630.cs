/*
 * Carries one required int, takerId, as protobuf field 1. Fields it does not recognize go to the
 * extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenGiveAsPresentPanelMsg1630")]
  public partial class COpenGiveAsPresentPanelMsg1630 : global::ProtoBuf.IExtensible
  {
    public COpenGiveAsPresentPanelMsg1630() {}
    
    private int _takerId;
    /// <summary>
    /// IsRequired is true, so takerId is always written, even when it is 0. As a plain varint, a
    /// negative id takes 10 bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"takerId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int takerId
    {
      get { return _takerId; }
      set { _takerId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
