/*
 * Declares CGetAutoRaidersBattleStateMsg2742 as a field-less protobuf-net contract; when encoded
 * it holds nothing beyond the unknown fields, if any, kept in its extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetAutoRaidersBattleStateMsg2742")]
  public partial class CGetAutoRaidersBattleStateMsg2742 : global::ProtoBuf.IExtensible
  {
    public CGetAutoRaidersBattleStateMsg2742() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
