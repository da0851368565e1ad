/*
 * Declares no data members, so it serializes to zero bytes unless the extension store holds
 * fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAlertMergeTeamMsg1538")]
  public partial class SAlertMergeTeamMsg1538 : global::ProtoBuf.IExtensible
  {
    public SAlertMergeTeamMsg1538() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
