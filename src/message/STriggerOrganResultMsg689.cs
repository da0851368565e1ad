/*
 * Carries a single required int, organId, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STriggerOrganResultMsg689")]
  public partial class STriggerOrganResultMsg689 : global::ProtoBuf.IExtensible
  {
    public STriggerOrganResultMsg689() {}
    
    private int _organId;
    /// <summary>
    /// organId has the same tag and encoding as in STriggerOrganResult440, which adds a bool result
    /// at tag 2; here it is the whole payload.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"organId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int organId
    {
      get { return _organId; }
      set { _organId = value; }
    }
    /// <summary>
    /// Holds unrecognized fields so they survive a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
