/*
 * Pairs a world id with a sprite id, both required ints written even when 0. For example,
 * currWorldId 3 and spriteId 7 serialize as 08 03 10 07.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BTeamMemberChangeWorldMsg185")]
  public partial class BTeamMemberChangeWorldMsg185 : global::ProtoBuf.IExtensible
  {
    public BTeamMemberChangeWorldMsg185() {}
    
    /// <summary>
    /// Tag 1 must match the peer's schema; the property name plays no part in the binary encoding.
    /// </summary>
    private int _currWorldId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currWorldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currWorldId
    {
      get { return _currWorldId; }
      set { _currWorldId = value; }
    }
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
