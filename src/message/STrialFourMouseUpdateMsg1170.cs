/*
 * Message with a single required int, state, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STrialFourMouseUpdateMsg1170")]
  public partial class STrialFourMouseUpdateMsg1170 : global::ProtoBuf.IExtensible
  {
    public STrialFourMouseUpdateMsg1170() {}
    
    private int _state;
    /// <summary>
    /// The int has no enum mapping here; any value, including 0, is written as a varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Holder for tags this contract does not define, created lazily.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
