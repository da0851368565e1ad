/*
 * Carries FriendData entries in field 1 along with three required scalars: a long in field 2 and
 * two ints in fields 3 and 4. The scalars are always written, even at 0, while the list writes
 * nothing when it is empty. Unknown fields from the peer survive a decode and re-encode through
 * the extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseEnemyFriendListMsg1122")]
  public partial class SResponseEnemyFriendListMsg1122 : global::ProtoBuf.IExtensible
  {
    public SResponseEnemyFriendListMsg1122() {}
    
    /// <summary>
    /// Field 1, repeated, with each FriendData written as one length-delimited record.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FriendData> _enemyData = new global::System.Collections.Generic.List<FriendData>();
    [global::ProtoBuf.ProtoMember(1, Name=@"enemyData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FriendData> enemyData
    {
      get { return _enemyData; }
    }
  
    private long _lastTraceTime;
    /// <summary>
    /// A 64-bit varint, so values beyond the int range, such as 5,000,000,000, still decode
    /// exactly.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"lastTraceTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long lastTraceTime
    {
      get { return _lastTraceTime; }
      set { _lastTraceTime = value; }
    }
    private int _roleId;
    /// <summary>
    /// Field 3, a single int, unlike the repeated list of role ids in SResponseHandleApplyMsg274.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    private int _worldId;
    /// <summary>
    /// Field 4. It is required, so it is sent as 0 when unset.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"worldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int worldId
    {
      get { return _worldId; }
      set { _worldId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
