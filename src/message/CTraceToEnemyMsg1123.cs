/*
 * Serializes enemyId under field 1 and type under field 2, both required varint integers.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTraceToEnemyMsg1123")]
  public partial class CTraceToEnemyMsg1123 : global::ProtoBuf.IExtensible
  {
    public CTraceToEnemyMsg1123() {}
    
    /// <summary>
    /// A negative enemyId costs ten bytes under TwosComplement, because int32 values are
    /// sign-extended to 64 bits on the wire.
    /// </summary>
    private int _enemyId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"enemyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enemyId
    {
      get { return _enemyId; }
      set { _enemyId = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Holds unknown fields so they can be written out again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
