/*
 * Defines a protobuf-net message with one required int, instanceGroupId, at tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCheckInstanceGroupStateMsg681")]
  public partial class CCheckInstanceGroupStateMsg681 : global::ProtoBuf.IExtensible
  {
    public CCheckInstanceGroupStateMsg681() {}
    
    /// <summary>
    /// Required, so an id of 0 is still written; an id of 150 needs two varint bytes, 96 01, after
    /// key byte 0x08.
    /// </summary>
    private int _instanceGroupId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"instanceGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int instanceGroupId
    {
      get { return _instanceGroupId; }
      set { _instanceGroupId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
