/*
 * Carries a repeated list of TempleZeroBuyData under tag 1 and a required long leftMSTime under
 * tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SZeroBuyInfo2012")]
  public partial class SZeroBuyInfo2012 : global::ProtoBuf.IExtensible
  {
    public SZeroBuyInfo2012() {}
    
    private readonly global::System.Collections.Generic.List<TempleZeroBuyData> _datas = new global::System.Collections.Generic.List<TempleZeroBuyData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"datas", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TempleZeroBuyData> datas
    {
      get { return _datas; }
    }
  
    /// <summary>
    /// A 64-bit varint written even at zero. The class does not check the sign, so a negative value
    /// round-trips and costs ten bytes. Nothing here counts it down; it keeps the value it was
    /// given.
    /// </summary>
    private long _leftMSTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"leftMSTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long leftMSTime
    {
      get { return _leftMSTime; }
      set { _leftMSTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
