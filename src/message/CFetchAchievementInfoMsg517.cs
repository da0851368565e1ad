/*
 * Declares the protobuf-net contract CFetchAchievementInfoMsg517, which has no declared fields;
 * its encoding holds only the unknown fields, if any, that its extension object kept from an
 * earlier decode.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CFetchAchievementInfoMsg517")]
  public partial class CFetchAchievementInfoMsg517 : global::ProtoBuf.IExtensible
  {
    public CFetchAchievementInfoMsg517() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
