/*
 * Carries one achievement's status as a protobuf-net contract. The integers accomplishTime and id
 * and the flag rewardState are marked required, so each is written on every serialization.
 * progressParam is a repeated integer field that is written one element at a time and filled by
 * appending during deserialization. Any field the class does not declare is kept in
 * extensionObject, so it survives a read followed by a write.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AchievementUpdateInfo")]
  public partial class AchievementUpdateInfo : global::ProtoBuf.IExtensible
  {
    public AchievementUpdateInfo() {}
    
    private int _accomplishTime;
    /// <summary>
    /// Tag 1 with varint wire type gives key byte (1 &lt;&lt; 3) | 0 = 8. Because it is required,
    /// the field is written even when the time is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"accomplishTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int accomplishTime
    {
      get { return _accomplishTime; }
      set { _accomplishTime = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Read-only list with no setter, so protobuf-net adds decoded values to this instance. An
    /// empty list writes nothing, so a receiver cannot tell an empty list from an absent one.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _progressParam = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"progressParam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> progressParam
    {
      get { return _progressParam; }
    }
  
    private bool _rewardState;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"rewardState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool rewardState
    {
      get { return _rewardState; }
      set { _rewardState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
