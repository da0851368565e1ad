/*
 * Protobuf-net contract pairing a required group id with a repeated list of ints. On read, the
 * serializer appends into the list and sets the id through its setter.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"InstanceGroupState")]
  public partial class InstanceGroupState : global::ProtoBuf.IExtensible
  {
    public InstanceGroupState() {}
    
    /// <summary>
    /// The list is created once and has no setter, so it is never null. Protobuf-net appends each
    /// decoded tag-1 entry to it, so an empty list writes nothing on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _canIntoInstanceId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"canIntoInstanceId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> canIntoInstanceId
    {
      get { return _canIntoInstanceId; }
    }
  
    private int _instanceGroupId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"instanceGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int instanceGroupId
    {
      get { return _instanceGroupId; }
      set { _instanceGroupId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Returns the holder for unknown tags, creating it on first need only when createIfMissing is
    /// true.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
