/*
 * Protobuf-net contract with a single required int, mirrorId, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CStartMirrorBossInstanceMsg2038")]
  public partial class CStartMirrorBossInstanceMsg2038 : global::ProtoBuf.IExtensible
  {
    public CStartMirrorBossInstanceMsg2038() {}
    
    private int _mirrorId;
    /// <summary>
    /// mirrorId is required, so it goes out even when left at 0 and a receiver sees 0 rather than a
    /// missing field. Any id from 0 to 127 costs one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mirrorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int mirrorId
    {
      get { return _mirrorId; }
      set { _mirrorId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
