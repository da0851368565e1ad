/*
 * Returns a required bool result under tag 2 and a repeated list of equipId strings under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAuthenticateMoreEquipResult446")]
  public partial class SAuthenticateMoreEquipResult446 : global::ProtoBuf.IExtensible
  {
    public SAuthenticateMoreEquipResult446() {}
    
    /// <summary>
    /// Each string is written as its own tag-1 entry, so order and duplicates survive a round trip.
    /// The list is never null, and decoding appends to it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _equipId = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> equipId
    {
      get { return _equipId; }
    }
  
    /// <summary>
    /// Always written, even when false.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
