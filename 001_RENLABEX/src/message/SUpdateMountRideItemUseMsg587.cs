namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateMountRideItemUseMsg587")]
  public partial class SUpdateMountRideItemUseMsg587 : global::ProtoBuf.IExtensible
  {
    public SUpdateMountRideItemUseMsg587() {}
    
    private readonly global::System.Collections.Generic.List<int> _itemUseInfo = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"itemUseInfo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> itemUseInfo
    {
      get { return _itemUseInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
