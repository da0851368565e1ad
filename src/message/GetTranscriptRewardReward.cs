/*
 * Groups a list of AtInstanceDropItems with an integer type in a protobuf-net message. The list is
 * repeated field 1 and type is required field 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetTranscriptRewardReward")]
  public partial class GetTranscriptRewardReward : global::ProtoBuf.IExtensible
  {
    public GetTranscriptRewardReward() {}
    
    /// <summary>
    /// Each element is written as its own nested message under tag 1. On decode, protobuf-net adds
    /// one new element per occurrence in wire order, so duplicates are kept rather than merged.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AtInstanceDropItems> _item = new global::System.Collections.Generic.List<AtInstanceDropItems>();
    [global::ProtoBuf.ProtoMember(1, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AtInstanceDropItems> item
    {
      get { return _item; }
    }
  
    private int _type;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
