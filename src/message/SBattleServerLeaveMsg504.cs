/*
 * Declares no data members. It encodes to zero bytes unless the extension store holds fields, and
 * decoding any payload only fills that store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBattleServerLeaveMsg504")]
  public partial class SBattleServerLeaveMsg504 : global::ProtoBuf.IExtensible
  {
    public SBattleServerLeaveMsg504() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
