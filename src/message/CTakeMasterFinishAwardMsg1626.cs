/*
 * Declares no data members, so a new instance serializes to an empty payload; only unknown fields
 * captured during a read are written back.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTakeMasterFinishAwardMsg1626")]
  public partial class CTakeMasterFinishAwardMsg1626 : global::ProtoBuf.IExtensible
  {
    public CTakeMasterFinishAwardMsg1626() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
