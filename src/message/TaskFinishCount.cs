/*
 * Pairs two required ints, each written under its own tag as a plain varint even when it is zero.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TaskFinishCount")]
  public partial class TaskFinishCount : global::ProtoBuf.IExtensible
  {
    public TaskFinishCount() {}
    
    private int _counts;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"counts", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int counts
    {
      get { return _counts; }
      set { _counts = value; }
    }
    /// <summary>
    /// Tags 1 and 2 are what identify these fields on the wire. Swapping or renumbering them would
    /// make a peer read counts as taskIds and the reverse.
    /// </summary>
    private int _taskIds;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"taskIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskIds
    {
      get { return _taskIds; }
      set { _taskIds = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
