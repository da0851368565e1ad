/*
 * Reports currentStars, currentTralId, a list of instance ids, a todayleft count and a type as a
 * protobuf-net message with tags 1 to 5. Every integer outside the list is required, so zero
 * values are still written. The list is a repeated field and may be empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"GetNormalTranscriptResultInfo")]
  public partial class GetNormalTranscriptResultInfo : global::ProtoBuf.IExtensible
  {
    public GetNormalTranscriptResultInfo() {}
    
    private int _currentStars;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currentStars", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentStars
    {
      get { return _currentStars; }
      set { _currentStars = value; }
    }
    private int _currentTralId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currentTralId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currentTralId
    {
      get { return _currentTralId; }
      set { _currentTralId = value; }
    }
    /// <summary>
    /// The list reference is read-only, and protobuf-net appends decoded ids to it. Reusing an
    /// instance for a second decode therefore yields both sets of ids concatenated. Each id is
    /// written separately under tag 3, and an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _instanceIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"instanceIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> instanceIds
    {
      get { return _instanceIds; }
    }
  
    private int _todayleft;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"todayleft", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int todayleft
    {
      get { return _todayleft; }
      set { _todayleft = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
