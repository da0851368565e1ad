/*
 * Defines a protobuf-net contract with a required int modelId under tag 1 and a required int
 * resultCode under tag 2, plus an extension store for unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SComplexGhostPetResult1221")]
  public partial class SComplexGhostPetResult1221 : global::ProtoBuf.IExtensible
  {
    public SComplexGhostPetResult1221() {}
    
    private int _modelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"modelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelId
    {
      get { return _modelId; }
      set { _modelId = value; }
    }
    private int _resultCode;
    /// <summary>
    /// Required like modelId, so both ints are always written, and 0 values still appear on the
    /// wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
