/*
 * Pairs a required int patentType with a repeated list of ints, subType, as a protobuf message.
 * protobuf-net writes patentType as a varint and each subType value separately under tag 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TwoLevelMenu")]
  public partial class TwoLevelMenu : global::ProtoBuf.IExtensible
  {
    public TwoLevelMenu() {}
    
    private int _patentType;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"patentType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int patentType
    {
      get { return _patentType; }
      set { _patentType = value; }
    }
    private readonly global::System.Collections.Generic.List<int> _subType = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// IsPacked is not set, so each int goes out with its own tag-2 key as a TwosComplement varint.
    /// An empty list writes nothing, and decoding appends to the existing contents.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"subType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> subType
    {
      get { return _subType; }
    }
  
    /// <summary>
    /// Preserves tags this class does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
