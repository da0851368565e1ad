/*
 * Protobuf-net request contract carrying a repeated string field 1, resolvePetId, held in a list
 * that is created once with the instance.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CResolveGhostPet1125")]
  public partial class CResolveGhostPet1125 : global::ProtoBuf.IExtensible
  {
    public CResolveGhostPet1125() {}
    
    /// <summary>
    /// The list is readonly and exposed without a setter, so callers and the deserializer add to
    /// this same instance instead of replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _resolvePetId = new global::System.Collections.Generic.List<string>();
    /// <summary>
    /// Not required: an empty list writes nothing, and each string is written as its own
    /// length-prefixed entry under field 1, in list order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, Name=@"resolvePetId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> resolvePetId
    {
      get { return _resolvePetId; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
