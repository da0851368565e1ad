/*
 * Reports the outcome of a put-on or take-off action as five required fields: petId, posId,
 * result, type and warSpriteId, numbered 1 to 5. Every field is written on each serialize, so zero
 * and false values are sent rather than dropped.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPetWarSpritePutOnOrOffResultMsg2324")]
  public partial class SPetWarSpritePutOnOrOffResultMsg2324 : global::ProtoBuf.IExtensible
  {
    public SPetWarSpritePutOnOrOffResultMsg2324() {}
    
    /// <summary>
    /// All the ints here use TwosComplement, which writes plain varints, so each negative value
    /// takes ten bytes.
    /// </summary>
    private int _petId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"petId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int petId
    {
      get { return _petId; }
      set { _petId = value; }
    }
    private int _posId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posId
    {
      get { return _posId; }
      set { _posId = value; }
    }
    /// <summary>
    /// result sits between the ints as field 3. The field numbers, not the member order, fix the
    /// wire layout, so renumbering would break readers built against the current numbers.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// A bare int whose values are not defined in this class; their meaning is set by whoever
    /// builds and reads the message.
    /// </summary>
    private int _type;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    private int _warSpriteId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"warSpriteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
