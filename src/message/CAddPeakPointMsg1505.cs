/*
 * Protobuf-net contract whose only data is a repeated list of PropPairMsg sub-messages named
 * peakPoint at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAddPeakPointMsg1505")]
  public partial class CAddPeakPointMsg1505 : global::ProtoBuf.IExtensible
  {
    public CAddPeakPointMsg1505() {}
    
    /// <summary>
    /// The list is created once and exposed without a setter, so callers add entries to it; an
    /// empty list serializes to no tag-1 entries at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PropPairMsg> _peakPoint = new global::System.Collections.Generic.List<PropPairMsg>();
    [global::ProtoBuf.ProtoMember(1, Name=@"peakPoint", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PropPairMsg> peakPoint
    {
      get { return _peakPoint; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
