/*
 * Carries a required success flag and a required integer parentPetId for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGhostPetCompound2042")]
  public partial class SGhostPetCompound2042 : global::ProtoBuf.IExtensible
  {
    public SGhostPetCompound2042() {}
    
    /// <summary>
    /// Tag 1 is written whether the value is true or false, since IsRequired is set.
    /// </summary>
    private bool _isSuccess;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isSuccess
    {
      get { return _isSuccess; }
      set { _isSuccess = value; }
    }
    /// <summary>
    /// Written as a varint even when 0; negative values take ten bytes.
    /// </summary>
    private int _parentPetId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"parentPetId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int parentPetId
    {
      get { return _parentPetId; }
      set { _parentPetId = value; }
    }
    /// <summary>
    /// Stores fields read from the wire with tags other than 1 and 2.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
