/*
 * Wraps one optional nested message of type PutawayParam as protobuf field 1, and keeps unknown
 * fields in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPutaway1931")]
  public partial class CPutaway1931 : global::ProtoBuf.IExtensible
  {
    public CPutaway1931() {}
    
    private PutawayParam _param = null;
    /// <summary>
    /// It is optional and null by default. protobuf-net writes nothing for a null param, and
    /// reading a message without field 1 leaves it null, so check it before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PutawayParam param
    {
      get { return _param; }
      set { _param = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
