/*
 * Gathers a repeated list of string ids, a repeated list of key/value entries and a required
 * integer into one protobuf-net message. Both lists are readonly and created with the instance, so
 * they are never null and are filled in place.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CEquipResolve786")]
  public partial class CEquipResolve786 : global::ProtoBuf.IExtensible
  {
    public CEquipResolve786() {}
    
    /// <summary>
    /// Each string goes out separately under tag 1. Deserializing into an existing instance appends
    /// to this list rather than replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _equipId = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(1, Name=@"equipId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> equipId
    {
      get { return _equipId; }
    }
  
    /// <summary>
    /// Each IntIntKeyVal is written as a length-prefixed submessage with header 0x12.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IntIntKeyVal> _kvInfo = new global::System.Collections.Generic.List<IntIntKeyVal>();
    [global::ProtoBuf.ProtoMember(2, Name=@"kvInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IntIntKeyVal> kvInfo
    {
      get { return _kvInfo; }
    }
  
    private int _type;
    /// <summary>
    /// A required varint under tag 3, with header 0x18. It is sent even when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
