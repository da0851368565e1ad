/*
 * Sends a list of PropPairMsg entries under tag 1 with a required int sysType under tag 2. The
 * list is created once and has no setter, so deserialization adds decoded entries to it instead of
 * replacing it.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateRolePropByTypeMsg540")]
  public partial class SUpdateRolePropByTypeMsg540 : global::ProtoBuf.IExtensible
  {
    public SUpdateRolePropByTypeMsg540() {}
    
    /// <summary>
    /// An empty list writes nothing, so the receiver cannot tell an empty list from one that was
    /// never sent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PropPairMsg> _props = new global::System.Collections.Generic.List<PropPairMsg>();
    [global::ProtoBuf.ProtoMember(1, Name=@"props", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PropPairMsg> props
    {
      get { return _props; }
    }
  
    private int _sysType;
    /// <summary>
    /// Because it is required, a sysType of zero is still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"sysType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sysType
    {
      get { return _sysType; }
      set { _sysType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
