/*
 * Describes two long times, two int point totals and a repeated SeizeFlagSupplyInfo list as a
 * protobuf-net message. Every scalar field is required and written each time. The supply list is
 * repeated and is filled in place when the message is decoded.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEnterSeizeFlagBattleMsg2791")]
  public partial class SEnterSeizeFlagBattleMsg2791 : global::ProtoBuf.IExtensible
  {
    public SEnterSeizeFlagBattleMsg2791() {}
    
    /// <summary>
    /// Nothing in this class ties battleBeginTime to battleEndTime; any ordering between them
    /// depends on the code that sets them.
    /// </summary>
    private long _battleBeginTime;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"battleBeginTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long battleBeginTime
    {
      get { return _battleBeginTime; }
      set { _battleBeginTime = value; }
    }
    private long _battleEndTime;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"battleEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long battleEndTime
    {
      get { return _battleEndTime; }
      set { _battleEndTime = value; }
    }
    /// <summary>
    /// enemyPoint and ownerPoint are separate fields 3 and 4, each a varint; a negative total would
    /// take ten bytes.
    /// </summary>
    private int _enemyPoint;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"enemyPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int enemyPoint
    {
      get { return _enemyPoint; }
      set { _enemyPoint = value; }
    }
    private int _ownerPoint;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"ownerPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ownerPoint
    {
      get { return _ownerPoint; }
      set { _ownerPoint = value; }
    }
    /// <summary>
    /// Never null, since it is read-only and created here. An empty list writes no field 5 at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SeizeFlagSupplyInfo> _supplys = new global::System.Collections.Generic.List<SeizeFlagSupplyInfo>();
    [global::ProtoBuf.ProtoMember(5, Name=@"supplys", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SeizeFlagSupplyInfo> supplys
    {
      get { return _supplys; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
