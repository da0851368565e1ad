/*
 * A protobuf-net contract of three required ints, rule_1, rule_2 and type, as fields 1 to 3. All
 * three are written on every serialize.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CModifyRules2213")]
  public partial class CModifyRules2213 : global::ProtoBuf.IExtensible
  {
    public CModifyRules2213() {}
    
    /// <summary>
    /// The value is encoded as a varint. A value of 0 is still sent because the field is required,
    /// and a negative value takes ten bytes.
    /// </summary>
    private int _rule_1;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rule_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rule_1
    {
      get { return _rule_1; }
      set { _rule_1 = value; }
    }
    private int _rule_2;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rule_2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rule_2
    {
      get { return _rule_2; }
      set { _rule_2 = value; }
    }
    /// <summary>
    /// No values for type are defined here.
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
