/*
 * Returns a required bool result and a required int usedNum. Both are written even when false or
 * zero, so a failed result still carries a usedNum value.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUseLCardResultMsg10031")]
  public partial class SUseLCardResultMsg10031 : global::ProtoBuf.IExtensible
  {
    public SUseLCardResultMsg10031() {}
    
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _usedNum;
    /// <summary>
    /// TwosComplement varint: a small non-negative count takes one or two bytes, and a negative one
    /// takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"usedNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int usedNum
    {
      get { return _usedNum; }
      set { _usedNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
