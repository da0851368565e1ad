/*
 * Carries a repeated integer list, ids, in field 1 and two required integers, tombtype in field 2
 * and type in field 3, in the protobuf-net contract CGetRewardMsg20063. Unknown fields go to the
 * extension object.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetRewardMsg20063")]
  public partial class CGetRewardMsg20063 : global::ProtoBuf.IExtensible
  {
    public CGetRewardMsg20063() {}
    
    /// <summary>
    /// Read-only and created up front, so protobuf-net adds decoded entries to this same list. The
    /// list is not packed, so each id goes out as its own field-1 entry, and an empty list writes
    /// nothing at all.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _ids = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> ids
    {
      get { return _ids; }
    }
  
    /// <summary>
    /// Required, as is type, so both are written even when zero, unlike ids, which can be absent
    /// from the wire entirely.
    /// </summary>
    private int _tombtype;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"tombtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int tombtype
    {
      get { return _tombtype; }
      set { _tombtype = value; }
    }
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
