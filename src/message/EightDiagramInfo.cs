/*
 * Groups a model id with a list of EightDiagramPosInfo slot entries as a protobuf-net contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EightDiagramInfo")]
  public partial class EightDiagramInfo : global::ProtoBuf.IExtensible
  {
    public EightDiagramInfo() {}
    
    /// <summary>
    /// This is repeated tag 1. Decoding appends each slot to this never-replaced list in the order
    /// received, and nothing here limits the count or rejects duplicate posId values.
    /// </summary>
    private readonly global::System.Collections.Generic.List<EightDiagramPosInfo> _posInfo = new global::System.Collections.Generic.List<EightDiagramPosInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"posInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<EightDiagramPosInfo> posInfo
    {
      get { return _posInfo; }
    }
  
    /// <summary>
    /// Because it is required, a model id of 0 is still encoded.
    /// </summary>
    private int _eightDiagramModelId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"eightDiagramModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int eightDiagramModelId
    {
      get { return _eightDiagramModelId; }
      set { _eightDiagramModelId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
