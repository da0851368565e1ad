/*
 * Wraps one required int, num, under tag 1, together with the extension slot.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspSecretLoveEachOtherNum1657")]
  public partial class SRspSecretLoveEachOtherNum1657 : global::ProtoBuf.IExtensible
  {
    public SRspSecretLoveEachOtherNum1657() {}
    
    /// <summary>
    /// A num of 5 encodes as 08 05, and 0 encodes as 08 00 rather than being left out.
    /// </summary>
    private int _num;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
