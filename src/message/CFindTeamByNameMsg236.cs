/*
 * Declares the protobuf-net contract CFindTeamByNameMsg236 with no fields, so it encodes to an
 * empty body apart from any unknown fields held in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CFindTeamByNameMsg236")]
  public partial class CFindTeamByNameMsg236 : global::ProtoBuf.IExtensible
  {
    public CFindTeamByNameMsg236() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
