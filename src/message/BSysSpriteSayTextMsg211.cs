/*
 * Holds eight required numeric members for a sprite text message, so each one is written, zeros
 * included. Seven are 32-bit ints and speakTime is a 64-bit long. All of them use plain varint
 * encoding under tags 1 to 8.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BSysSpriteSayTextMsg211")]
  public partial class BSysSpriteSayTextMsg211 : global::ProtoBuf.IExtensible
  {
    public BSysSpriteSayTextMsg211() {}
    
    private int _modId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"modId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modId
    {
      get { return _modId; }
      set { _modId = value; }
    }
    private int _modelId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"modelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int modelId
    {
      get { return _modelId; }
      set { _modelId = value; }
    }
    private int _nameTxtId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nameTxtId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nameTxtId
    {
      get { return _nameTxtId; }
      set { _nameTxtId = value; }
    }
    /// <summary>
    /// A long lets speakTime go beyond the int range of the other members. As a varint, a positive
    /// value takes one byte per seven bits, so 2^35 needs six bytes.
    /// </summary>
    private long _speakTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"speakTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long speakTime
    {
      get { return _speakTime; }
      set { _speakTime = value; }
    }
    /// <summary>
    /// The spelling speekType is also the wire Name. Only tag 5 identifies the field in the binary
    /// payload, so renaming the C# property does not change the bytes.
    /// </summary>
    private int _speekType;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"speekType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int speekType
    {
      get { return _speekType; }
      set { _speekType = value; }
    }
    private int _spriteId;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"spriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteId
    {
      get { return _spriteId; }
      set { _spriteId = value; }
    }
    private int _spriteType;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"spriteType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int spriteType
    {
      get { return _spriteType; }
      set { _spriteType = value; }
    }
    private int _textId;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"textId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int textId
    {
      get { return _textId; }
      set { _textId = value; }
    }
    /// <summary>
    /// Allocated only when protobuf-net asks with createIfMissing true, to keep unknown tags across
    /// a round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
