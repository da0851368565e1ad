/*
 * A protobuf-net contract with a single required int, helpId, as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMonthCardHelpMsg2698")]
  public partial class CMonthCardHelpMsg2698 : global::ProtoBuf.IExtensible
  {
    public CMonthCardHelpMsg2698() {}
    
    /// <summary>
    /// The value is written even when it is 0, as a varint. The class sets no range, so any int,
    /// negatives included, is sent unchanged.
    /// </summary>
    private int _helpId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"helpId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int helpId
    {
      get { return _helpId; }
      set { _helpId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
