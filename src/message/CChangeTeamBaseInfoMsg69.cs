/*
 * Defines a protobuf-net message with no declared fields; serializing it yields zero bytes unless
 * its extension store holds unknown data.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CChangeTeamBaseInfoMsg69")]
  public partial class CChangeTeamBaseInfoMsg69 : global::ProtoBuf.IExtensible
  {
    public CChangeTeamBaseInfoMsg69() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
