/*
 * Protobuf-net contract whose only declared field is a required int32 qId at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CActivityQuestionReceiveRewardMsg20103")]
  public partial class CActivityQuestionReceiveRewardMsg20103 : global::ProtoBuf.IExtensible
  {
    public CActivityQuestionReceiveRewardMsg20103() {}
    
    /// <summary>
    /// Because the field is required, a qId of 0 still appears on the wire as tag 1 with value 0,
    /// two bytes in all.
    /// </summary>
    private int _qId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"qId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int qId
    {
      get { return _qId; }
      set { _qId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
