/*
 * Returns an exploration outcome: a repeated list of door ids and a required bool result, as a
 * protobuf-net contract.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BExploreResultMsg80")]
  public partial class BExploreResultMsg80 : global::ProtoBuf.IExtensible
  {
    public BExploreResultMsg80() {}
    
    /// <summary>
    /// Readonly and created here, so it is never null and is filled by Add on reading; it is not
    /// packed, so [3, 7] is written as 0x08 0x03 0x08 0x07.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _doorIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"doorIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> doorIds
    {
      get { return _doorIds; }
    }
  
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
