/*
 * Wraps a repeated list of PeakRankInfo sub-messages named roleInfo under tag 1. The list is
 * created with the instance and has no setter, so protobuf-net appends decoded entries, and a
 * message with no entries leaves the list empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPeakRankLimitMsg1132")]
  public partial class SPeakRankLimitMsg1132 : global::ProtoBuf.IExtensible
  {
    public SPeakRankLimitMsg1132() {}
    
    private readonly global::System.Collections.Generic.List<PeakRankInfo> _roleInfo = new global::System.Collections.Generic.List<PeakRankInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"roleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PeakRankInfo> roleInfo
    {
      get { return _roleInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
