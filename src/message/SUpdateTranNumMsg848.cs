/*
 * Wraps one required int, tranNum, under tag 1; a zero value is still sent.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateTranNumMsg848")]
  public partial class SUpdateTranNumMsg848 : global::ProtoBuf.IExtensible
  {
    public SUpdateTranNumMsg848() {}
    
    private int _tranNum;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"tranNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tranNum
    {
      get { return _tranNum; }
      set { _tranNum = value; }
    }
    /// <summary>
    /// Extensible.GetExtensionObject creates this lazily, and only when asked to, to hold fields
    /// with unknown tags.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
