namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MountRideItemUseInfo")]
  public partial class MountRideItemUseInfo : global::ProtoBuf.IExtensible
  {
    public MountRideItemUseInfo() {}
    
    private int _itemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private int _currUseNum;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currUseNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currUseNum
    {
      get { return _currUseNum; }
      set { _currUseNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
