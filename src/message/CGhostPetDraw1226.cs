/*
 * Protobuf-net contract with three required fields, two flags and an integer, tagged 1 to 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGhostPetDraw1226")]
  public partial class CGhostPetDraw1226 : global::ProtoBuf.IExtensible
  {
    public CGhostPetDraw1226() {}
    
    /// <summary>
    /// Bools use DataFormat.Default and go out as a varint 0 or 1; because the field is required,
    /// false is still written, so autobuy false encodes as 08 00.
    /// </summary>
    private bool _autobuy;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"autobuy", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool autobuy
    {
      get { return _autobuy; }
      set { _autobuy = value; }
    }
    private bool _isTen;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isTen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isTen
    {
      get { return _isTen; }
      set { _isTen = value; }
    }
    /// <summary>
    /// Tag 3 with wire type 0 gives key byte 18, so type 2 encodes as 18 02.
    /// </summary>
    private int _type;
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
