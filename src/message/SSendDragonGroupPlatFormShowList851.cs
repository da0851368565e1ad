/*
 * Wraps one optional nested SendDragonGroupPlatFormShowListResult at tag 1; protobuf-net skips it
 * when null and leaves it null when tag 1 is absent on the wire.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendDragonGroupPlatFormShowList851")]
  public partial class SSendDragonGroupPlatFormShowList851 : global::ProtoBuf.IExtensible
  {
    public SSendDragonGroupPlatFormShowList851() {}
    
    /// <summary>
    /// Callers must null-check result after decoding, since an absent field is not replaced by an
    /// empty object.
    /// </summary>
    private SendDragonGroupPlatFormShowListResult _result = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public SendDragonGroupPlatFormShowListResult result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
