/*
 * Holds one required int, captureState, under tag 1 as a protobuf-net contract; incoming tags the
 * contract does not know are kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BDragonCaptureEnemyOrganMsg1235")]
  public partial class BDragonCaptureEnemyOrganMsg1235 : global::ProtoBuf.IExtensible
  {
    public BDragonCaptureEnemyOrganMsg1235() {}
    
    private int _captureState;
    /// <summary>
    /// Written even when it is 0; a negative value takes ten bytes as a varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"captureState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int captureState
    {
      get { return _captureState; }
      set { _captureState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
