/*
 * Pairs a babyId with a roleId as required ints, both written even at 0. For example, babyId 4 and
 * roleId 9 serialize as 08 04 10 09.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BUpdateFollowBabyMsg2713")]
  public partial class BUpdateFollowBabyMsg2713 : global::ProtoBuf.IExtensible
  {
    public BUpdateFollowBabyMsg2713() {}
    
    private int _babyId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"babyId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int babyId
    {
      get { return _babyId; }
      set { _babyId = value; }
    }
    /// <summary>
    /// A negative id would cost ten bytes under TwosComplement, because the varint is sign-extended
    /// to 64 bits.
    /// </summary>
    private int _roleId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"roleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int roleId
    {
      get { return _roleId; }
      set { _roleId = value; }
    }
    /// <summary>
    /// Holds unknown tags.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
