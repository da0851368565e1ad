/*
 * Defines a protobuf-net message with two required ints, rule_1 and rule_2, as fields 1 and 2,
 * plus storage for unknown fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SModifyRules2214")]
  public partial class SModifyRules2214 : global::ProtoBuf.IExtensible
  {
    public SModifyRules2214() {}
    
    /// <summary>
    /// Both rule fields are always written, even at 0. A negative value would expand to a ten-byte
    /// varint.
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
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
