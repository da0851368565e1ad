/*
 * Holds one required boolean, showPeakButton, as protobuf field 1. Because IsRequired is set,
 * false is written explicitly rather than omitted, and fields outside the contract are kept by the
 * extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPeakButtonState1149")]
  public partial class SPeakButtonState1149 : global::ProtoBuf.IExtensible
  {
    public SPeakButtonState1149() {}
    
    private bool _showPeakButton;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"showPeakButton", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool showPeakButton
    {
      get { return _showPeakButton; }
      set { _showPeakButton = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
