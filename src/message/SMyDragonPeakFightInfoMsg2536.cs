/*
 * Defines a protobuf-net message that wraps one optional nested MyDragonPeakFightInfo as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMyDragonPeakFightInfoMsg2536")]
  public partial class SMyDragonPeakFightInfoMsg2536 : global::ProtoBuf.IExtensible
  {
    public SMyDragonPeakFightInfoMsg2536() {}
    
    /// <summary>
    /// Starts null. A null value is skipped on write, and an absent field leaves info null after
    /// reading, so callers must check it.
    /// </summary>
    private MyDragonPeakFightInfo _info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MyDragonPeakFightInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
