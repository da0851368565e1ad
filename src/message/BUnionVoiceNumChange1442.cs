/*
 * Wraps one required int, curNum, which is written even when 0; a value of 2 serializes as 08 02.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUnionVoiceNumChange1442")]
  public partial class BUnionVoiceNumChange1442 : global::ProtoBuf.IExtensible
  {
    public BUnionVoiceNumChange1442() {}
    
    private int _curNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"curNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int curNum
    {
      get { return _curNum; }
      set { _curNum = value; }
    }
    /// <summary>
    /// Collects fields with any tag other than 1, so a re-serialized message keeps them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
