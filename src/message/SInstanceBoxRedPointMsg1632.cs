/*
 * Carries two repeated integer lists as protobuf fields 1 and 2. Each list is created with the
 * object and exposed without a setter, so protobuf-net appends decoded values to it and callers
 * fill it with Add. Neither list is ever null.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SInstanceBoxRedPointMsg1632")]
  public partial class SInstanceBoxRedPointMsg1632 : global::ProtoBuf.IExtensible
  {
    public SInstanceBoxRedPointMsg1632() {}
    
    /// <summary>
    /// The list is not packed: three ids are written as three separate tag-and-varint pairs, and an
    /// empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _instanceGroupId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"instanceGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> instanceGroupId
    {
      get { return _instanceGroupId; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _rewardInstanceIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"rewardInstanceIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> rewardInstanceIds
    {
      get { return _rewardInstanceIds; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
