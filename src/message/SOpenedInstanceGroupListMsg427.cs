/*
 * Carries a repeated list of OpenedInstanceGroupListInstanceGroupState sub-messages as protobuf
 * field 1. Its element type differs from the InstanceGroupState list in
 * SOpenNewInstanceGroupMsg649, so the two lists are not interchangeable, even though both use tag
 * 1 and the same member name.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOpenedInstanceGroupListMsg427")]
  public partial class SOpenedInstanceGroupListMsg427 : global::ProtoBuf.IExtensible
  {
    public SOpenedInstanceGroupListMsg427() {}
    
    private readonly global::System.Collections.Generic.List<OpenedInstanceGroupListInstanceGroupState> _instanceGroupStates = new global::System.Collections.Generic.List<OpenedInstanceGroupListInstanceGroupState>();
    [global::ProtoBuf.ProtoMember(1, Name=@"instanceGroupStates", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<OpenedInstanceGroupListInstanceGroupState> instanceGroupStates
    {
      get { return _instanceGroupStates; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
