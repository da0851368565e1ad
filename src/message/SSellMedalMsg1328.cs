/*
 * Wraps one repeated int list, medal, under tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSellMedalMsg1328")]
  public partial class SSellMedalMsg1328 : global::ProtoBuf.IExtensible
  {
    public SSellMedalMsg1328() {}
    
    /// <summary>
    /// The list is unpacked and fixed at construction: {4, 4} encodes as 08 04 08 04 and keeps the
    /// duplicate, while an empty list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _medal = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"medal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> medal
    {
      get { return _medal; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
