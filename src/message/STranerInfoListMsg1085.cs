/*
 * Defines a protobuf-net message with one payload, a repeated field of TranerInfo entries under
 * tag 1, plus a store for fields this contract does not know.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STranerInfoListMsg1085")]
  public partial class STranerInfoListMsg1085 : global::ProtoBuf.IExtensible
  {
    public STranerInfoListMsg1085() {}
    
    /// <summary>
    /// The list is readonly and has no setter, so deserialization appends into it; an empty list
    /// writes nothing for tag 1.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TranerInfo> _tranerInfo = new global::System.Collections.Generic.List<TranerInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"tranerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TranerInfo> tranerInfo
    {
      get { return _tranerInfo; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
