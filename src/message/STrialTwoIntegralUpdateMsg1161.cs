/*
 * Carries one required int, currIntegral, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STrialTwoIntegralUpdateMsg1161")]
  public partial class STrialTwoIntegralUpdateMsg1161 : global::ProtoBuf.IExtensible
  {
    public STrialTwoIntegralUpdateMsg1161() {}
    
    private int _currIntegral;
    /// <summary>
    /// currIntegral is tag 1 here but tag 3 in STrialTwoStartMsg1160, so the two types are not
    /// wire-compatible even though they share the field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currIntegral", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currIntegral
    {
      get { return _currIntegral; }
      set { _currIntegral = value; }
    }
    /// <summary>
    /// Unknown-field store, created when decoding meets an unmapped tag.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
