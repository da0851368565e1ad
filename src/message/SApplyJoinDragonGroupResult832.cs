/*
 * Returns a required int resultCode under tag 2 and an optional string reqGroupId under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SApplyJoinDragonGroupResult832")]
  public partial class SApplyJoinDragonGroupResult832 : global::ProtoBuf.IExtensible
  {
    public SApplyJoinDragonGroupResult832() {}
    
    /// <summary>
    /// Its DefaultValue matches its initial value, so protobuf-net omits it while unchanged. A
    /// reader that sees no tag 1 keeps the initial value.
    /// </summary>
    private string _reqGroupId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"reqGroupId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string reqGroupId
    {
      get { return _reqGroupId; }
      set { _reqGroupId = value; }
    }
    private int _resultCode;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"resultCode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int resultCode
    {
      get { return _resultCode; }
      set { _resultCode = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
