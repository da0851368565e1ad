/*
 * Combines a required int apply at tag 1, an optional string contactWord at tag 2 and a required
 * int ring at tag 3 in the protobuf-net contract CReqContactMsg1604. The two ints are always
 * written, and contactWord is written only when it is not empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqContactMsg1604")]
  public partial class CReqContactMsg1604 : global::ProtoBuf.IExtensible
  {
    public CReqContactMsg1604() {}
    
    private int _apply;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"apply", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int apply
    {
      get { return _apply; }
      set { _apply = value; }
    }
    private string _contactWord = "";
    /// <summary>
    /// Because DefaultValue is "" and the field is not required, an empty contactWord is omitted,
    /// and reading it back yields the "" initializer.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"contactWord", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string contactWord
    {
      get { return _contactWord; }
      set { _contactWord = value; }
    }
    private int _ring;
    /// <summary>
    /// Required like apply, so ring is written even when 0; tag 3 sits after contactWord's tag 2 in
    /// the encoded order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ring", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ring
    {
      get { return _ring; }
      set { _ring = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
