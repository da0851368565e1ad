/*
 * Declares a protobuf-net contract whose one serialized member is a repeated list of
 * MountRideItemUseInfo under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateMountRideItemUseMsg587")]
  public partial class SUpdateMountRideItemUseMsg587 : global::ProtoBuf.IExtensible
  {
    public SUpdateMountRideItemUseMsg587() {}
    
    /// <summary>
    /// Created with the object and exposed read-only, so callers fill it with Add; deserialization
    /// appends each decoded entry, and an empty list produces a message with no declared fields.
    /// </summary>
    private readonly global::System.Collections.Generic.List<MountRideItemUseInfo> _itemUseInfo = new global::System.Collections.Generic.List<MountRideItemUseInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"itemUseInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<MountRideItemUseInfo> itemUseInfo
    {
      get { return _itemUseInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
