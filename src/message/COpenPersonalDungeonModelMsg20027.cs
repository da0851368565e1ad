/*
 * Carries one required int, gradeId, as protobuf field 1, and keeps unknown fields in
 * extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenPersonalDungeonModelMsg20027")]
  public partial class COpenPersonalDungeonModelMsg20027 : global::ProtoBuf.IExtensible
  {
    public COpenPersonalDungeonModelMsg20027() {}
    
    private int _gradeId;
    /// <summary>
    /// IsRequired is true, so gradeId is written on every serialization, even when it is 0. A
    /// negative value becomes a 10-byte varint.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"gradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int gradeId
    {
      get { return _gradeId; }
      set { _gradeId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
