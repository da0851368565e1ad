/*
 * Declares no data members, so CReqAdvenTureSupportForHelpList1013 encodes only the unknown fields
 * its extension object kept from an earlier read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqAdvenTureSupportForHelpList1013")]
  public partial class CReqAdvenTureSupportForHelpList1013 : global::ProtoBuf.IExtensible
  {
    public CReqAdvenTureSupportForHelpList1013() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
