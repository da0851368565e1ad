/*
 * Protobuf-net contract with one required int, explorationId, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CStartExplorationInstanceMsg10040")]
  public partial class CStartExplorationInstanceMsg10040 : global::ProtoBuf.IExtensible
  {
    public CStartExplorationInstanceMsg10040() {}
    
    private int _explorationId;
    /// <summary>
    /// The id is required, so it is written even when it is zero. A value of 300 encodes as a
    /// two-byte varint after the tag, because varints hold seven bits per byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"explorationId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int explorationId
    {
      get { return _explorationId; }
      set { _explorationId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
