/*
 * Reports gold and silver as two required int varints at tags 1 and 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STrialFourRewardUpdateMsg1167")]
  public partial class STrialFourRewardUpdateMsg1167 : global::ProtoBuf.IExtensible
  {
    public STrialFourRewardUpdateMsg1167() {}
    
    private int _gold;
    /// <summary>
    /// The field is required, so an amount of 0 is written explicitly instead of being omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gold
    {
      get { return _gold; }
      set { _gold = value; }
    }
    private int _silver;
    /// <summary>
    /// Independent of gold; this message neither sums the two amounts nor checks one against the
    /// other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"silver", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int silver
    {
      get { return _silver; }
      set { _silver = value; }
    }
    /// <summary>
    /// Extension store created on first need through Extensible.GetExtensionObject.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
