/*
 * Carries one required int, txtid, under tag 1; because it is required, zero is written
 * explicitly.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUseCDKMsg1268")]
  public partial class SUseCDKMsg1268 : global::ProtoBuf.IExtensible
  {
    public SUseCDKMsg1268() {}
    
    private int _txtid;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"txtid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int txtid
    {
      get { return _txtid; }
      set { _txtid = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
