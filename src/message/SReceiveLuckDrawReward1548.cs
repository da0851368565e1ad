/*
 * Carries an optional LuckDrawInfo in field 1 and a required int rst in field 2, with an extension
 * store for undeclared fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReceiveLuckDrawReward1548")]
  public partial class SReceiveLuckDrawReward1548 : global::ProtoBuf.IExtensible
  {
    public SReceiveLuckDrawReward1548() {}
    
    /// <summary>
    /// Null by default and skipped when null. A reply holding only rst therefore leaves this null
    /// on the reader's side.
    /// </summary>
    private LuckDrawInfo _luckDrawInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"luckDrawInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public LuckDrawInfo luckDrawInfo
    {
      get { return _luckDrawInfo; }
      set { _luckDrawInfo = value; }
    }
    /// <summary>
    /// Required, so it is written at any value, including 0.
    /// </summary>
    private int _rst;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rst
    {
      get { return _rst; }
      set { _rst = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
