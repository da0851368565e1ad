/*
 * Carries a required bool tombDailyReward and a required integer type.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STombDailyReward2842")]
  public partial class STombDailyReward2842 : global::ProtoBuf.IExtensible
  {
    public STombDailyReward2842() {}
    
    private bool _tombDailyReward;
    /// <summary>
    /// Encoded as varint 0 or 1 and always written. A false value is sent explicitly rather than
    /// omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tombDailyReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool tombDailyReward
    {
      get { return _tombDailyReward; }
      set { _tombDailyReward = value; }
    }
    private int _type;
    /// <summary>
    /// type is tag 2, a signed varint. Small non-negative values take one or two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
