/*
 * Declares a protobuf-net message contract with a single int field, point, serialized under tag 1
 * as a plain varint.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateCollectorLevelExpMsg1385")]
  public partial class SUpdateCollectorLevelExpMsg1385 : global::ProtoBuf.IExtensible
  {
    public SUpdateCollectorLevelExpMsg1385() {}
    
    private int _point;
    /// <summary>
    /// Because IsRequired is true, a zero point is still written rather than skipped; negative
    /// values take ten bytes under TwosComplement.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int point
    {
      get { return _point; }
      set { _point = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
