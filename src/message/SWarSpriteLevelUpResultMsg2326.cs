/*
 * Returns a required int level, a required bool result and a required int warSpriteId at tags 1 to
 * 3. All three are always written, so a false result still includes a level and an id.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SWarSpriteLevelUpResultMsg2326")]
  public partial class SWarSpriteLevelUpResultMsg2326 : global::ProtoBuf.IExtensible
  {
    public SWarSpriteLevelUpResultMsg2326() {}
    
    /// <summary>
    /// Encoded as a varint; the class does not check that level is positive or within any cap.
    /// </summary>
    private int _level;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Tag 3, written even when zero because it is required.
    /// </summary>
    private int _warSpriteId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"warSpriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int warSpriteId
    {
      get { return _warSpriteId; }
      set { _warSpriteId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
