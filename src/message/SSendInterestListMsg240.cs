/*
 * Carries a repeated list of InterestInfo sub-messages at tag 1 through protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendInterestListMsg240")]
  public partial class SSendInterestListMsg240 : global::ProtoBuf.IExtensible
  {
    public SSendInterestListMsg240() {}
    
    private readonly global::System.Collections.Generic.List<InterestInfo> _interest = new global::System.Collections.Generic.List<InterestInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"interest", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InterestInfo> interest
    {
      get { return _interest; }
    }
  
    /// <summary>
    /// Created lazily by Extensible.GetExtensionObject when createIfMissing is true; it holds
    /// unknown fields so they survive a decode-then-encode round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
