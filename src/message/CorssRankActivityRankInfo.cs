/*
 * Describes one entry of a ranking. It has seven required fields (rank, roleId, career, sex,
 * roleName, serverName, num) and one optional rewardRank. CorssRankActivityInfo uses it both as
 * list elements and as myRankInfo, and CorssRankActivityRewardInfo uses it as roleInfo. A change
 * to its tags therefore affects all three uses.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CorssRankActivityRankInfo")]
  public class CorssRankActivityRankInfo : global::ProtoBuf.IExtensible
  {
    private int _rank;
    private int _roleId;
    private int _career;
    private int _sex;
    /// <summary>
    /// The two strings start null, unlike the ints, which start at zero.
    /// </summary>
    private string _roleName;
    private string _serverName;
    private int _num;
    /// <summary>
    /// rewardRank is stored as int? so the field can be unset. The getter reports an unset field as
    /// 0.
    /// </summary>
    private int? _rewardRank = default(int?);
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"career", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int career
    {
      get { return _career; }
      set { _career = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"sex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sex
    {
      get { return _sex; }
      set { _sex = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"roleName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string roleName
    {
      get { return _roleName; }
      set { _roleName = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"serverName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string serverName
    {
      get { return _serverName; }
      set { _serverName = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int num
    {
      get { return _num; }
      set { _num = value; }
    }
    /// <summary>
    /// With DefaultValue(0), a rewardRank of 0 is not written, so a receiver reads 0 whether the
    /// sender set 0 or left the field unset.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"rewardRank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int rewardRank
    {
      get { return _rewardRank ?? default(int); }
      set { _rewardRank = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
