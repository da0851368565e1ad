/*
 * Carries a single required int, restTime, under tag 1. It is written on every serialization, so
 * zero arrives as an explicit value rather than an absent field.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAdventureSupportRedirectUiInfo997")]
  public partial class SAdventureSupportRedirectUiInfo997 : global::ProtoBuf.IExtensible
  {
    public SAdventureSupportRedirectUiInfo997() {}
    
    /// <summary>
    /// The int type allows negatives, and nothing in this class bounds the value.
    /// </summary>
    private int _restTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"restTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int restTime
    {
      get { return _restTime; }
      set { _restTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
