/*
 * Carries a repeated list of DispatchTaskInfo sub-messages and a required 64-bit nextRefreshTime
 * for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGhostPetDispatchUI2020")]
  public partial class SGhostPetDispatchUI2020 : global::ProtoBuf.IExtensible
  {
    public SGhostPetDispatchUI2020() {}
    
    /// <summary>
    /// Readonly and getter-only; decoded entries are appended, and an empty list writes no tag 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<DispatchTaskInfo> _info = new global::System.Collections.Generic.List<DispatchTaskInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<DispatchTaskInfo> info
    {
      get { return _info; }
    }
  
    /// <summary>
    /// A long, so the varint can run past 32 bits; it is written even when 0, and a negative value
    /// takes ten bytes.
    /// </summary>
    private long _nextRefreshTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nextRefreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long nextRefreshTime
    {
      get { return _nextRefreshTime; }
      set { _nextRefreshTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
