/*
 * Declares no data members, so CReqAdventureSupportrInfo996 serializes to nothing except unknown
 * fields kept in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqAdventureSupportrInfo996")]
  public partial class CReqAdventureSupportrInfo996 : global::ProtoBuf.IExtensible
  {
    public CReqAdventureSupportrInfo996() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
