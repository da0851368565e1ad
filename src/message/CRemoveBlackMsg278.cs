/*
 * Holds one int, roleId, as required field 1 of the protobuf-net contract CRemoveBlackMsg278 and
 * keeps undeclared wire fields for round-tripping.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRemoveBlackMsg278")]
  public partial class CRemoveBlackMsg278 : global::ProtoBuf.IExtensible
  {
    public CRemoveBlackMsg278() {}
    
    private int _roleId;
    /// <summary>
    /// Required, so a roleId of 0 is still emitted; as a two's-complement varint, a negative roleId
    /// takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
