/*
 * Carries five required ints in fields 1 to 5: two current counts, a level id and two maxima. All
 * five are written on every serialization, even at 0. The type keeps each count beside its maximum
 * but never compares them, so a current count above its maximum passes through unchanged.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseMonthCardMsg2701")]
  public partial class SResponseMonthCardMsg2701 : global::ProtoBuf.IExtensible
  {
    public SResponseMonthCardMsg2701() {}
    
    /// <summary>
    /// Field 1. It pairs by name with maxCreateHelpTimes in field 4, but nothing here links the
    /// two.
    /// </summary>
    private int _currCreateHelpTimes;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currCreateHelpTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currCreateHelpTimes
    {
      get { return _currCreateHelpTimes; }
      set { _currCreateHelpTimes = value; }
    }
    /// <summary>
    /// Field 2, which pairs with maxHelpTimes in field 5; for example, 3 and 5 are sent as two
    /// separate varints.
    /// </summary>
    private int _currHelpTimes;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currHelpTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currHelpTimes
    {
      get { return _currHelpTimes; }
      set { _currHelpTimes = value; }
    }
    /// <summary>
    /// Field 3, a plain int that encodes in one byte for values up to 127.
    /// </summary>
    private int _currLevelId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currLevelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currLevelId
    {
      get { return _currLevelId; }
      set { _currLevelId = value; }
    }
    /// <summary>
    /// Field 4. It is required, so a maximum of zero is still sent explicitly.
    /// </summary>
    private int _maxCreateHelpTimes;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"maxCreateHelpTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxCreateHelpTimes
    {
      get { return _maxCreateHelpTimes; }
      set { _maxCreateHelpTimes = value; }
    }
    /// <summary>
    /// Field 5, the last member, written after field 4.
    /// </summary>
    private int _maxHelpTimes;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"maxHelpTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int maxHelpTimes
    {
      get { return _maxHelpTimes; }
      set { _maxHelpTimes = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
