/*
 * Declares CGetCele1AwardMsg10007 as an empty protobuf-net contract; its extension object, created
 * on demand, holds any fields that match no declared member.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetCele1AwardMsg10007")]
  public partial class CGetCele1AwardMsg10007 : global::ProtoBuf.IExtensible
  {
    public CGetCele1AwardMsg10007() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
