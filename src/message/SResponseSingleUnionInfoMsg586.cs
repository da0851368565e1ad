/*
 * Wraps one optional nested message under tag 1 for protobuf-net; unionInfo stays null when the
 * tag is absent, and nothing is written for it while it is null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseSingleUnionInfoMsg586")]
  public partial class SResponseSingleUnionInfoMsg586 : global::ProtoBuf.IExtensible
  {
    public SResponseSingleUnionInfoMsg586() {}
    
    private UnionInfo _unionInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"unionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public UnionInfo unionInfo
    {
      get { return _unionInfo; }
      set { _unionInfo = value; }
    }
    /// <summary>
    /// Holds unknown tags for round trips.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
