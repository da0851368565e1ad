/*
 * Carries one required int rst in field 1, and unknown fields go to the extension store. The class
 * assigns no meaning to the values of rst.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SReceiveDrawDailyReward1275")]
  public partial class SReceiveDrawDailyReward1275 : global::ProtoBuf.IExtensible
  {
    public SReceiveDrawDailyReward1275() {}
    
    /// <summary>
    /// Required, so 0 is sent explicitly rather than dropped.
    /// </summary>
    private int _rst;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
