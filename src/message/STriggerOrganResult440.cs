/*
 * Pairs a required int organId at tag 1 with a required bool result at tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STriggerOrganResult440")]
  public partial class STriggerOrganResult440 : global::ProtoBuf.IExtensible
  {
    public STriggerOrganResult440() {}
    
    private int _organId;
    /// <summary>
    /// Sent as a varint even when it is 0; this class does no lookup or validation on the value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"organId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int organId
    {
      get { return _organId; }
      set { _organId = value; }
    }
    private bool _result;
    /// <summary>
    /// Because the field is required, a value of false is also written explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Store for unmapped tags, created lazily.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
