/*
 * Carries one required integer as field 1, plus an extension object for unrecognized tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SInstanceKillInfo2602")]
  public partial class SInstanceKillInfo2602 : global::ProtoBuf.IExtensible
  {
    public SInstanceKillInfo2602() {}
    
    /// <summary>
    /// Defaults to 0 until set or read; because the field is required, that 0 is still sent.
    /// </summary>
    private int _killNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"killNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int killNum
    {
      get { return _killNum; }
      set { _killNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
