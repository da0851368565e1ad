/*
 * Declares a protobuf-net contract with two required integers, ticket in field 1 and unionId in
 * field 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CVisitUnionBaseMsg585")]
  public partial class CVisitUnionBaseMsg585 : global::ProtoBuf.IExtensible
  {
    public CVisitUnionBaseMsg585() {}
    
    /// <summary>
    /// Non-negative values under 128 take one varint byte, so ticket 5 encodes as 08 05; values of
    /// 128 or more need two or more bytes.
    /// </summary>
    private int _ticket;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ticket", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ticket
    {
      get { return _ticket; }
      set { _ticket = value; }
    }
    private int _unionId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
