/*
 * Carries two required integers and a list of SeizeFlagSupplyInfo entries as a protobuf-net
 * contract, which is read and written by tag number.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SeizeFlagBattleInfo")]
  public partial class SeizeFlagBattleInfo : global::ProtoBuf.IExtensible
  {
    public SeizeFlagBattleInfo() {}
    
    private int _point;
    /// <summary>
    /// Required, so it is written even when zero; 300 goes out as tag byte 0x08 followed by varint
    /// 0xAC 0x02.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"point", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int point
    {
      get { return _point; }
      set { _point = value; }
    }
    private int _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Readonly with no setter, so the reader adds decoded entries into this same list; an empty
    /// list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SeizeFlagSupplyInfo> _supplys = new global::System.Collections.Generic.List<SeizeFlagSupplyInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"supplys", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SeizeFlagSupplyInfo> supplys
    {
      get { return _supplys; }
    }
  
    /// <summary>
    /// Created on demand to hold fields whose tags this class does not declare, so unknown data
    /// that is read in can be written back out.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
