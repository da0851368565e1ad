/*
 * Wraps a repeated list of UpdatePreheatInfo as field 1 with no other declared fields, so the
 * whole message is that list plus any unknown fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPreviewInfoResultMsg20039")]
  public partial class SPreviewInfoResultMsg20039 : global::ProtoBuf.IExtensible
  {
    public SPreviewInfoResultMsg20039() {}
    
    /// <summary>
    /// Never null. Zero entries write zero bytes, so an empty list and an empty message are the
    /// same on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<UpdatePreheatInfo> _updatePreheatInfo = new global::System.Collections.Generic.List<UpdatePreheatInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"updatePreheatInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<UpdatePreheatInfo> updatePreheatInfo
    {
      get { return _updatePreheatInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
