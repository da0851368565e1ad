/*
 * Returns a repeated list of string petId values and a required resultCode integer as a
 * protobuf-net contract under tags 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResolveGhostPetResult1126")]
  public partial class SResolveGhostPetResult1126 : global::ProtoBuf.IExtensible
  {
    public SResolveGhostPetResult1126() {}
    
    /// <summary>
    /// Each string is its own tag-1 entry, so the list keeps the order sent; the list is readonly
    /// and starts empty, so callers add items rather than assign a list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _petId = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> petId
    {
      get { return _petId; }
    }
  
    private int _resultCode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
