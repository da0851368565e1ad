/*
 * Pairs an optional TurnJobAcupointsInfoInfo sub-message at tag 1 with a required int status at
 * tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STurnJobAcupointsInfoMsg1982")]
  public partial class STurnJobAcupointsInfoMsg1982 : global::ProtoBuf.IExtensible
  {
    public STurnJobAcupointsInfoMsg1982() {}
    
    private TurnJobAcupointsInfoInfo _info = null;
    /// <summary>
    /// Optional reference: null is not written, and the property stays null when tag 1 is absent,
    /// so readers must check it before use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TurnJobAcupointsInfoInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private int _status;
    /// <summary>
    /// The field is required, so a status of 0 is written explicitly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
