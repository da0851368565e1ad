/*
 * Groups the outcome data for one antique as a protobuf-net contract: an optional string id and an
 * optional nested AntiqueVisibleDegree, plus six required scalars of bool, int and float types. On
 * write, protobuf-net emits the members in tag order and leaves out the two optional members when
 * they hold their defaults. On read, it sets each property as its tag arrives, and anything
 * unrecognised lands in extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AuthenticateAntiqueInfo")]
  public partial class AuthenticateAntiqueInfo : global::ProtoBuf.IExtensible
  {
    public AuthenticateAntiqueInfo() {}
    
    /// <summary>
    /// With a default of "" the id is left off the wire when empty, and a reader that finds no tag
    /// 1 leaves it as "".
    /// </summary>
    private string _antiqueId = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"antiqueId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string antiqueId
    {
      get { return _antiqueId; }
      set { _antiqueId = value; }
    }
    private bool _authenticateResult;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"authenticateResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool authenticateResult
    {
      get { return _authenticateResult; }
      set { _authenticateResult = value; }
    }
    private int _bagType;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    private float _currBaseValue;
    /// <summary>
    /// A four-byte fixed float under tag byte 0x25 (field 4, wire type 5), so the value is never
    /// varint-compressed.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"currBaseValue", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    public float currBaseValue
    {
      get { return _currBaseValue; }
      set { _currBaseValue = value; }
    }
    /// <summary>
    /// A null reference means protobuf-net writes no tag 5; when it is set, the object is written
    /// as a nested, length-delimited message.
    /// </summary>
    private AntiqueVisibleDegree _degree = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"degree", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public AntiqueVisibleDegree degree
    {
      get { return _degree; }
      set { _degree = value; }
    }
    private int _floatMoney;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"floatMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int floatMoney
    {
      get { return _floatMoney; }
      set { _floatMoney = value; }
    }
    private int _result;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int result
    {
      get { return _result; }
      set { _result = value; }
    }
    private int _value;
    /// <summary>
    /// The property is called value, so inside its setter the bare word value means the incoming
    /// setter argument, and the line stores that argument in _value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
