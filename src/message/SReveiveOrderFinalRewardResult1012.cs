/*
 * Two-int result message for protobuf-net with both fields required and varint-encoded, plus an
 * extension store for unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReveiveOrderFinalRewardResult1012")]
  public partial class SReveiveOrderFinalRewardResult1012 : global::ProtoBuf.IExtensible
  {
    public SReveiveOrderFinalRewardResult1012() {}
    
    private int _cdFinishTime;
    /// <summary>
    /// A 32-bit int; zero is still written because the field is required.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"cdFinishTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int cdFinishTime
    {
      get { return _cdFinishTime; }
      set { _cdFinishTime = value; }
    }
    private int _resultCode;
    /// <summary>
    /// Negative codes are legal ints here and take ten bytes under TwosComplement.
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
