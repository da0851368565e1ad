/*
 * Holds one required int, txtId, under tag 1 as a protobuf-net contract, so the field is present
 * on the wire even at 0.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BMoveToTeamLeaderMsg433")]
  public partial class BMoveToTeamLeaderMsg433 : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// protobuf-net builds instances through this parameterless constructor when reading.
    /// </summary>
    public BMoveToTeamLeaderMsg433() {}
    
    private int _txtId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"txtId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int txtId
    {
      get { return _txtId; }
      set { _txtId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
