/*
 * Carries five required ints in fields 1 to 5: currGrade, currGradeValue, currLevel, currLevelExp
 * and currType. All are required and none is a list, so every serialization writes all five. The
 * smallest encoding is therefore ten bytes, one tag byte and one value byte per field when each is
 * 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseLookStarMsg2738")]
  public partial class SResponseLookStarMsg2738 : global::ProtoBuf.IExtensible
  {
    public SResponseLookStarMsg2738() {}
    
    /// <summary>
    /// Field 1. Values from 0 to 127 take one byte, and a negative value takes ten.
    /// </summary>
    private int _currGrade;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currGrade
    {
      get { return _currGrade; }
      set { _currGrade = value; }
    }
    /// <summary>
    /// Field 2, sent separately from the grade itself; nothing in this type checks one against the
    /// other.
    /// </summary>
    private int _currGradeValue;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currGradeValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currGradeValue
    {
      get { return _currGradeValue; }
      set { _currGradeValue = value; }
    }
    /// <summary>
    /// Field 3, decoded independently of field 1, so the field order on the wire does not change
    /// the result.
    /// </summary>
    private int _currLevel;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"currLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currLevel
    {
      get { return _currLevel; }
      set { _currLevel = value; }
    }
    /// <summary>
    /// Field 4, a 32-bit int, so amounts above 2,147,483,647 cannot be carried.
    /// </summary>
    private int _currLevelExp;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"currLevelExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currLevelExp
    {
      get { return _currLevelExp; }
      set { _currLevelExp = value; }
    }
    /// <summary>
    /// Field 5, the last field, written after the other four in field-number order.
    /// </summary>
    private int _currType;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"currType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currType
    {
      get { return _currType; }
      set { _currType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
