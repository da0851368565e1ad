/*
 * Carries three required integers as protobuf fields 1 to 3, each written as a varint on every
 * serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SItemCombineResultMsg249")]
  public partial class SItemCombineResultMsg249 : global::ProtoBuf.IExtensible
  {
    public SItemCombineResultMsg249() {}
    
    private int _curVitalityNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"curVitalityNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curVitalityNum
    {
      get { return _curVitalityNum; }
      set { _curVitalityNum = value; }
    }
    /// <summary>
    /// Because result is an int, more than two states fit; 0 is sent explicitly.
    /// </summary>
    private int _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Varint size grows with magnitude: 100 takes one byte, 20000 takes three, and any negative
    /// value takes ten.
    /// </summary>
    private int _resultRandItemId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"resultRandItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultRandItemId
    {
      get { return _resultRandItemId; }
      set { _resultRandItemId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
