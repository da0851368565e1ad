/*
 * Wraps a repeated list of AvatarPart as a protobuf-net contract; each part is written as its own
 * nested message under tag 1, in list order.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Avatar")]
  public partial class Avatar : global::ProtoBuf.IExtensible
  {
    public Avatar() {}
    
    /// <summary>
    /// Has no setter, so the list reference never changes; deserializing into a reused instance
    /// appends parts to those it already holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AvatarPart> _avatarParts = new global::System.Collections.Generic.List<AvatarPart>();
    [global::ProtoBuf.ProtoMember(1, Name=@"avatarParts", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AvatarPart> avatarParts
    {
      get { return _avatarParts; }
    }
  
    /// <summary>
    /// Keeps unknown fields for round-tripping.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
