/*
 * Protobuf-net contract with one required integer, beKickedRokeId, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CKickDragonGroupSome797")]
  public partial class CKickDragonGroupSome797 : global::ProtoBuf.IExtensible
  {
    public CKickDragonGroupSome797() {}
    
    /// <summary>
    /// Required, so it is sent even when 0; a negative id would take ten bytes because
    /// TwosComplement does not zigzag. The tag number, not the property name, identifies it on the
    /// wire.
    /// </summary>
    private int _beKickedRokeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"beKickedRokeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int beKickedRokeId
    {
      get { return _beKickedRokeId; }
      set { _beKickedRokeId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
