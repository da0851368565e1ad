/*
 * Sends one required int, redPointType, under tag 1, always written even when zero. It also keeps
 * an extension store that preserves undeclared fields across round trips.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAdvenTureSupportRedPoint1017")]
  public partial class SAdvenTureSupportRedPoint1017 : global::ProtoBuf.IExtensible
  {
    public SAdvenTureSupportRedPoint1017() {}
    
    /// <summary>
    /// Under TwosComplement encoding, a negative value takes ten bytes.
    /// </summary>
    private int _redPointType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"redPointType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int redPointType
    {
      get { return _redPointType; }
      set { _redPointType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
