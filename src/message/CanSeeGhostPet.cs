/*
 * Declares a protobuf-net contract with a repeated integer list ids in field 1 and a required
 * integer quality in field 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CanSeeGhostPet")]
  public partial class CanSeeGhostPet : global::ProtoBuf.IExtensible
  {
    public CanSeeGhostPet() {}
    
    /// <summary>
    /// Get-only and pre-allocated, so decoding appends to it and callers add to it; an empty list
    /// emits no bytes, while quality is still written.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _ids = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> ids
    {
      get { return _ids; }
    }
  
    private int _quality;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"quality", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int quality
    {
      get { return _quality; }
      set { _quality = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
