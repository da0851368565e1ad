/*
 * A protobuf-net message carrying one required integer that selects a kind of list, plus extension
 * storage for fields outside the contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDemonTowerKillList1139")]
  public partial class CDemonTowerKillList1139 : global::ProtoBuf.IExtensible
  {
    public CDemonTowerKillList1139() {}
    
    private int _listType;
    /// <summary>
    /// This field is required, so a listType of 0 is transmitted explicitly. A value of 300 needs
    /// two varint bytes, 0xAC 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"listType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int listType
    {
      get { return _listType; }
      set { _listType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
