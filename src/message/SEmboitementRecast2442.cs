/*
 * Wraps one optional Emboitement message at tag 1 for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEmboitementRecast2442")]
  public partial class SEmboitementRecast2442 : global::ProtoBuf.IExtensible
  {
    public SEmboitementRecast2442() {}
    
    /// <summary>
    /// Null by default, and still null after reading a message without tag 1. When set, it is
    /// written as key byte 10, a length, then the nested bytes.
    /// </summary>
    private Emboitement _emboitement = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"emboitement", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Emboitement emboitement
    {
      get { return _emboitement; }
      set { _emboitement = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
