/*
 * Declares a protobuf-net contract carrying three required values: constructionId and state as
 * varint ints under tags 1 and 3, and a bool rewardResult under tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateConstructionAdvanceMsg659")]
  public partial class SUpdateConstructionAdvanceMsg659 : global::ProtoBuf.IExtensible
  {
    public SUpdateConstructionAdvanceMsg659() {}
    
    private int _constructionId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"constructionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int constructionId
    {
      get { return _constructionId; }
      set { _constructionId = value; }
    }
    private bool _rewardResult;
    /// <summary>
    /// A bool with Default format goes on the wire as a varint 0 or 1; IsRequired keeps false from
    /// being omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rewardResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool rewardResult
    {
      get { return _rewardResult; }
      set { _rewardResult = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    /// <summary>
    /// Holds fields read from the wire that match no tag here, so they are kept when the object is
    /// written out again.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
