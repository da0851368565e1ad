/*
 * Declares a protobuf-net contract wrapping one optional nested InterestInfo, interest, under tag
 * 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateInterestMsg244")]
  public partial class SUpdateInterestMsg244 : global::ProtoBuf.IExtensible
  {
    public SUpdateInterestMsg244() {}
    
    /// <summary>
    /// Null by default; a null value is left off the wire, and a message without tag 1 leaves
    /// interest null after deserialization.
    /// </summary>
    private InterestInfo _interest = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"interest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public InterestInfo interest
    {
      get { return _interest; }
      set { _interest = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
