/*
 * A fieldless protobuf-net message. Creating and serializing it needs no setup, and its encoding
 * is empty unless extension data was attached.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDragongroupLadderMemberMsg1400")]
  public partial class CDragongroupLadderMemberMsg1400 : global::ProtoBuf.IExtensible
  {
    public CDragongroupLadderMemberMsg1400() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
