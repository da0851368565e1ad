/*
 * Carries a single integer, ticket, as protobuf field 1 of the contract CFixUnionTicketMsg551; any
 * unrecognized wire fields go to the lazily created extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CFixUnionTicketMsg551")]
  public partial class CFixUnionTicketMsg551 : global::ProtoBuf.IExtensible
  {
    public CFixUnionTicketMsg551() {}
    
    /// <summary>
    /// Because the field is required, protobuf-net writes it even when it is zero. It is encoded as
    /// a plain varint, so 5 takes one byte and -1 takes ten.
    /// </summary>
    private int _ticket;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ticket", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ticket
    {
      get { return _ticket; }
      set { _ticket = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
