/*
 * Protobuf-net contract carrying one required int32, isConfirm, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CAgreeEnchant2046")]
  public partial class CAgreeEnchant2046 : global::ProtoBuf.IExtensible
  {
    public CAgreeEnchant2046() {}
    
    /// <summary>
    /// Declared as int rather than bool, so any int32 round-trips unchanged; this class does not
    /// restrict it to 0 and 1, and it is sent even when 0.
    /// </summary>
    private int _isConfirm;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isConfirm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isConfirm
    {
      get { return _isConfirm; }
      set { _isConfirm = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
