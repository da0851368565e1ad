/*
 * Carries two required ints, newLeader at tag 1 and oldLeader at tag 2, through protobuf-net.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDragonGroupLeaderChangeInfo847")]
  public partial class SDragonGroupLeaderChangeInfo847 : global::ProtoBuf.IExtensible
  {
    public SDragonGroupLeaderChangeInfo847() {}
    
    /// <summary>
    /// Both fields are always written. With newLeader = 7 and oldLeader = 3, the body is the four
    /// bytes 8, 7, 16, 3.
    /// </summary>
    private int _newLeader;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"newLeader", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newLeader
    {
      get { return _newLeader; }
      set { _newLeader = value; }
    }
    private int _oldLeader;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"oldLeader", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int oldLeader
    {
      get { return _oldLeader; }
      set { _oldLeader = value; }
    }
    /// <summary>
    /// Keeps any unrecognized tags, so re-serializing the object does not drop them.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
