/*
 * Protobuf-net contract with no fields of its own, so a fresh instance serializes to an empty
 * payload.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetRoleUpdateGameSourceGiftMsg1553")]
  public partial class CGetRoleUpdateGameSourceGiftMsg1553 : global::ProtoBuf.IExtensible
  {
    public CGetRoleUpdateGameSourceGiftMsg1553() {}
    
    /// <summary>
    /// Created lazily on first request, this holds fields read from the wire that match no member.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
