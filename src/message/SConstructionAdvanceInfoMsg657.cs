/*
 * Defines a protobuf-net contract with a required int constructionId and int state under tags 1
 * and 3, and repeated int lists constructionIds and states under tags 2 and 4. The class does not
 * tie the lengths of the two lists, so any pairing of entries by index depends on the code that
 * fills them.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SConstructionAdvanceInfoMsg657")]
  public partial class SConstructionAdvanceInfoMsg657 : global::ProtoBuf.IExtensible
  {
    public SConstructionAdvanceInfoMsg657() {}
    
    private int _constructionId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"constructionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int constructionId
    {
      get { return _constructionId; }
      set { _constructionId = value; }
    }
    /// <summary>
    /// Not packed, so each id gets its own 0x10 key; ids 3 and 4 encode as 10 03 10 04.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _constructionIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"constructionIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> constructionIds
    {
      get { return _constructionIds; }
    }
  
    private int _state;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private readonly global::System.Collections.Generic.List<int> _states = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Unpacked like constructionIds, using key 0x20 per entry; an empty list adds nothing to the
    /// output.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, Name=@"states", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> states
    {
      get { return _states; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
