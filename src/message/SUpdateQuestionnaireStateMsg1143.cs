/*
 * Declares a protobuf-net contract carrying three required bool flags, canReward, funIsOpen and
 * getRewarded, under tags 1 to 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateQuestionnaireStateMsg1143")]
  public partial class SUpdateQuestionnaireStateMsg1143 : global::ProtoBuf.IExtensible
  {
    public SUpdateQuestionnaireStateMsg1143() {}
    
    private bool _canReward;
    /// <summary>
    /// Each bool is written as a one-byte key and a varint 0 or 1, so the three flags always take
    /// six bytes in all, false values included.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"canReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool canReward
    {
      get { return _canReward; }
      set { _canReward = value; }
    }
    private bool _funIsOpen;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"funIsOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool funIsOpen
    {
      get { return _funIsOpen; }
      set { _funIsOpen = value; }
    }
    private bool _getRewarded;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"getRewarded", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool getRewarded
    {
      get { return _getRewarded; }
      set { _getRewarded = value; }
    }
    /// <summary>
    /// Stores wire fields with no matching tag so re-serializing this object does not drop them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
