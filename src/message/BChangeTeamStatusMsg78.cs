/*
 * Has no fields, so it serializes to zero bytes unless unknown fields were kept in
 * extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BChangeTeamStatusMsg78")]
  public partial class BChangeTeamStatusMsg78 : global::ProtoBuf.IExtensible
  {
    public BChangeTeamStatusMsg78() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
