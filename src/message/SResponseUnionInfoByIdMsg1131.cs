/*
 * Wraps one optional nested message under tag 1 for protobuf-net; unionInfo stays null when the
 * tag is missing and is not written while null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseUnionInfoByIdMsg1131")]
  public partial class SResponseUnionInfoByIdMsg1131 : global::ProtoBuf.IExtensible
  {
    public SResponseUnionInfoByIdMsg1131() {}
    
    private UnionInfo _unionInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionInfo unionInfo
    {
      get { return _unionInfo; }
      set { _unionInfo = value; }
    }
    /// <summary>
    /// Keeps undeclared tags for round trips.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
