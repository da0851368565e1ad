/*
 * Holds a repeated list of InstanceGroupState sub-messages as protobuf field 1, each element
 * encoded as a length-delimited nested message. The list is created with the instance and has no
 * setter, so every caller works on the same list object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOpenNewInstanceGroupMsg649")]
  public partial class SOpenNewInstanceGroupMsg649 : global::ProtoBuf.IExtensible
  {
    public SOpenNewInstanceGroupMsg649() {}
    
    private readonly global::System.Collections.Generic.List<InstanceGroupState> _instanceGroupStates = new global::System.Collections.Generic.List<InstanceGroupState>();
    [global::ProtoBuf.ProtoMember(1, Name=@"instanceGroupStates", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InstanceGroupState> instanceGroupStates
    {
      get { return _instanceGroupStates; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
