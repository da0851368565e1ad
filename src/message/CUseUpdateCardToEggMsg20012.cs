/*
 * Declares a protobuf-net contract with a single required bool, isAuto, in field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUseUpdateCardToEggMsg20012")]
  public partial class CUseUpdateCardToEggMsg20012 : global::ProtoBuf.IExtensible
  {
    public CUseUpdateCardToEggMsg20012() {}
    
    private bool _isAuto;
    /// <summary>
    /// Required, so even false is written: the payload is always the two bytes 08 00 or 08 01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isAuto", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isAuto
    {
      get { return _isAuto; }
      set { _isAuto = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
