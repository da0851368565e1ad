/*
 * Defines a protobuf-net message of three required ints, answer, itemId and taskId, at tags 1, 2
 * and 3. Each is written on every serialization, even when zero, and unknown tags are kept in the
 * extension store.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCommitTaskMsg327")]
  public partial class CCommitTaskMsg327 : global::ProtoBuf.IExtensible
  {
    public CCommitTaskMsg327() {}
    
    /// <summary>
    /// Tag 1 as a TwosComplement varint, so an answer of 2 encodes as 08 02, and -1 takes ten
    /// bytes.
    /// </summary>
    private int _answer;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"answer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int answer
    {
      get { return _answer; }
      set { _answer = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private int _taskId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"taskId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int taskId
    {
      get { return _taskId; }
      set { _taskId = value; }
    }
    /// <summary>
    /// Created on demand to hold unrecognised fields for round-tripping.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
