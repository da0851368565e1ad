/*
 * Holds only a repeated list of GetOffCarSpritePosition entries under tag 1, serialized with
 * protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BGetOffCarSpriteMsg454")]
  public partial class BGetOffCarSpriteMsg454 : global::ProtoBuf.IExtensible
  {
    public BGetOffCarSpriteMsg454() {}
    
    /// <summary>
    /// Readonly and pre-created, so callers add to it rather than replace it; an empty list writes
    /// no bytes at all, and reading into an existing instance appends to what it holds.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GetOffCarSpritePosition> _position = new global::System.Collections.Generic.List<GetOffCarSpritePosition>();
    [global::ProtoBuf.ProtoMember(1, Name=@"position", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GetOffCarSpritePosition> position
    {
      get { return _position; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
