/*
 * Wraps one optional DispatchTaskInfo at tag 1 for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDispatchTaskInfo2022")]
  public partial class SDispatchTaskInfo2022 : global::ProtoBuf.IExtensible
  {
    public SDispatchTaskInfo2022() {}
    
    /// <summary>
    /// Defaults to null and is left null when tag 1 is absent. When set, it is written as key byte
    /// 10 followed by the nested message's length and bytes.
    /// </summary>
    private DispatchTaskInfo _info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public DispatchTaskInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
