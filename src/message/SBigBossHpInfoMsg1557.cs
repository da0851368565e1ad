/*
 * Carries one required single-precision float as a protobuf-net contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SBigBossHpInfoMsg1557")]
  public partial class SBigBossHpInfoMsg1557 : global::ProtoBuf.IExtensible
  {
    public SBigBossHpInfoMsg1557() {}
    
    private float _hp;
    /// <summary>
    /// FixedSize stores the float as four raw bytes after its tag, so 0.5 and 1e30 cost the same.
    /// Because it is required, 0 is also written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"hp", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float hp
    {
      get { return _hp; }
      set { _hp = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
