/*
 * Declares a protobuf-net contract whose single member is a repeated list of CeleRechargeInfo
 * messages in field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Cele4Info")]
  public partial class Cele4Info : global::ProtoBuf.IExtensible
  {
    public Cele4Info() {}
    
    /// <summary>
    /// Never null and get-only; merging data into an existing instance appends to its entries
    /// rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<CeleRechargeInfo> _infos = new global::System.Collections.Generic.List<CeleRechargeInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"infos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<CeleRechargeInfo> infos
    {
      get { return _infos; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
