/*
 * Three required integers, dungeonWorldId, gradeId and noteId, form this protobuf-net contract
 * under fields 1, 2 and 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTranPersonalDungeonWolrdMsg20035")]
  public partial class CTranPersonalDungeonWolrdMsg20035 : global::ProtoBuf.IExtensible
  {
    public CTranPersonalDungeonWolrdMsg20035() {}
    
    /// <summary>
    /// All three are written on every serialization; dungeonWorldId = 5, gradeId = 2, noteId = 130
    /// gives 0x08 0x05 0x10 0x02 0x18 0x82 0x01, since 130 needs two varint bytes.
    /// </summary>
    private int _dungeonWorldId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dungeonWorldId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dungeonWorldId
    {
      get { return _dungeonWorldId; }
      set { _dungeonWorldId = value; }
    }
    private int _gradeId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"gradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gradeId
    {
      get { return _gradeId; }
      set { _gradeId = value; }
    }
    private int _noteId;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"noteId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int noteId
    {
      get { return _noteId; }
      set { _noteId = value; }
    }
    /// <summary>
    /// Stores fields not listed above.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
