/*
 * Protobuf-net response with a single repeated list under tag 1; entries are added to the readonly
 * list on decode, and unmatched tags are kept in the extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseSinglePetWarMsg2343")]
  public partial class SResponseSinglePetWarMsg2343 : global::ProtoBuf.IExtensible
  {
    public SResponseSinglePetWarMsg2343() {}
    
    /// <summary>
    /// Never null; decoding twice into the same instance leaves the entries of both decodes in the
    /// list.
    /// </summary>
    private readonly global::System.Collections.Generic.List<AllHistoryPetInfo> _petInfo = new global::System.Collections.Generic.List<AllHistoryPetInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"petInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<AllHistoryPetInfo> petInfo
    {
      get { return _petInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
