/*
 * Groups a repeated list of KillInfo at tag 1, a required int listType at tag 2 and an optional
 * single KillInfo named myself at tag 3 for protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDemonTowerKillList1140")]
  public partial class SDemonTowerKillList1140 : global::ProtoBuf.IExtensible
  {
    public SDemonTowerKillList1140() {}
    
    /// <summary>
    /// Each KillInfo is written as its own length-delimited tag-1 entry. The list is never
    /// replaced, only appended to when deserializing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<KillInfo> _killInfos = new global::System.Collections.Generic.List<KillInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"killInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<KillInfo> killInfos
    {
      get { return _killInfos; }
    }
  
    private int _listType;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"listType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int listType
    {
      get { return _listType; }
      set { _listType = value; }
    }
    /// <summary>
    /// Stays null unless the sender included tag 3, and a null value is not written at all.
    /// </summary>
    private KillInfo _myself = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"myself", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public KillInfo myself
    {
      get { return _myself; }
      set { _myself = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
