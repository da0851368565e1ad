/*
 * Combines a list of CombineInfo entries in field 1 with two required ints in fields 2 and 3. The
 * list may be empty while both ints are still written, so every reply carries combineType and
 * curVitalityNum, even at 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseCombineListMsg247")]
  public partial class SResponseCombineListMsg247 : global::ProtoBuf.IExtensible
  {
    public SResponseCombineListMsg247() {}
    
    /// <summary>
    /// Decoded entries are appended in the order received; the list itself is never replaced.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CombineInfo> _combine = new global::System.Collections.Generic.List<CombineInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"combine", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CombineInfo> combine
    {
      get { return _combine; }
    }
  
    private int _combineType;
    /// <summary>
    /// Required, so it is written even when 0. As a TwosComplement varint, a value of 1 takes one
    /// byte after the tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"combineType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int combineType
    {
      get { return _combineType; }
      set { _combineType = value; }
    }
    private int _curVitalityNum;
    /// <summary>
    /// Also required and always written. Values up to 127 fit in one varint byte, and 128 needs
    /// two.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"curVitalityNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curVitalityNum
    {
      get { return _curVitalityNum; }
      set { _curVitalityNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
