/*
 * Contract carrying one required int, playType, on tag 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CBeginTreasureHuntPlayMsg2581")]
  public partial class CBeginTreasureHuntPlayMsg2581 : global::ProtoBuf.IExtensible
  {
    public CBeginTreasureHuntPlayMsg2581() {}
    
    private int _playType;
    /// <summary>
    /// Required, so playType is written even when 0 (08 00); playType 3 encodes as 08 03, and a
    /// negative value takes ten bytes as a sign-extended varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"playType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int playType
    {
      get { return _playType; }
      set { _playType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
