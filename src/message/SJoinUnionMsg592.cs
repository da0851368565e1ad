/*
 * Carries one required integer as protobuf field 1, written as a varint every time.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SJoinUnionMsg592")]
  public partial class SJoinUnionMsg592 : global::ProtoBuf.IExtensible
  {
    public SJoinUnionMsg592() {}
    
    /// <summary>
    /// Holds 0 after construction; because the field is required, a sender that never assigns it
    /// still transmits 0.
    /// </summary>
    private int _joinType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"joinType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int joinType
    {
      get { return _joinType; }
      set { _joinType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
