namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUnionPartyQuestionMsg820")]
  public partial class SUnionPartyQuestionMsg820 : global::ProtoBuf.IExtensible
  {
    public SUnionPartyQuestionMsg820() {}
    
    /// <summary>
    /// Stored as a 32-bit int with no unit conversion in this class, so whatever the sender sets is
    /// passed through unchanged.
    /// </summary>
    private int _endTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    /// <summary>
    /// Written as a varint, so an id under 128 takes one byte.
    /// </summary>
    private int _questionId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"questionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int questionId
    {
      get { return _questionId; }
      set { _questionId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
