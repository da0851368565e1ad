/*
 * Carries a dayAwardState flag, a list of integers and an integer fundState as a protobuf-net
 * message. The list is repeated field 2; the other two fields are required.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"FundInfo")]
  public partial class FundInfo : global::ProtoBuf.IExtensible
  {
    public FundInfo() {}
    
    private bool _dayAwardState;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dayAwardState", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool dayAwardState
    {
      get { return _dayAwardState; }
      set { _dayAwardState = value; }
    }
    /// <summary>
    /// The list is created once and has no setter, so protobuf-net fills it by adding elements.
    /// Decoding into an existing instance appends to the current contents instead of replacing
    /// them. The field is not packed, so each element carries its own tag 2.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _fundList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"fundList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> fundList
    {
      get { return _fundList; }
    }
  
    private int _fundState;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"fundState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int fundState
    {
      get { return _fundState; }
      set { _fundState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
