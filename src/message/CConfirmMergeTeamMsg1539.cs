/*
 * Wraps a single required boolean in a protobuf-net message, plus the usual extension slot for
 * unrecognized fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CConfirmMergeTeamMsg1539")]
  public partial class CConfirmMergeTeamMsg1539 : global::ProtoBuf.IExtensible
  {
    public CConfirmMergeTeamMsg1539() {}
    
    private bool _agree;
    /// <summary>
    /// Encoded as a varint under tag 1. Because it is required, false is still sent as 0x08 0x00
    /// rather than left out, so the value is always present on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"agree", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool agree
    {
      get { return _agree; }
      set { _agree = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
