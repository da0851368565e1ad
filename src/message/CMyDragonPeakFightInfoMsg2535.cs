/*
 * A protobuf-net contract with no fields of its own. Serialized fresh it is empty, and unknown
 * fields read into it are held by extensionObject for writing back.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMyDragonPeakFightInfoMsg2535")]
  public partial class CMyDragonPeakFightInfoMsg2535 : global::ProtoBuf.IExtensible
  {
    public CMyDragonPeakFightInfoMsg2535() {}
    
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
