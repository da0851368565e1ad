/*
 * Wraps a single optional nested InstanceBoxData message in field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SInstanceBoxResultMsg1634")]
  public partial class SInstanceBoxResultMsg1634 : global::ProtoBuf.IExtensible
  {
    public SInstanceBoxResultMsg1634() {}
    
    /// <summary>
    /// Stays null when the field is absent from the wire, and a null value is not written, so
    /// readers must check for null before use.
    /// </summary>
    private InstanceBoxData _data = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public InstanceBoxData data
    {
      get { return _data; }
      set { _data = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
