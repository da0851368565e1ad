/*
 * Defines a protobuf-net contract holding one optional TeamInfo object under tag 1, plus an
 * extension store for unknown tags.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCheckTeamInfoMsg55")]
  public partial class SCheckTeamInfoMsg55 : global::ProtoBuf.IExtensible
  {
    public SCheckTeamInfoMsg55() {}
    
    /// <summary>
    /// Not required, so null is never written, and readers must handle a null info when tag 1 was
    /// absent.
    /// </summary>
    private TeamInfo _info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TeamInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
