/*
 * A protobuf-net contract with three required fields: newLevel (1), pos (2) and result (3). All
 * three are written on every serialization, so a 0 or false is sent explicitly rather than left
 * out.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SStrengthenEquipPosResultMsg728")]
  public partial class SStrengthenEquipPosResultMsg728 : global::ProtoBuf.IExtensible
  {
    public SStrengthenEquipPosResultMsg728() {}
    
    /// <summary>
    /// Sent alongside result; the code does not tie newLevel's value to whether result is true.
    /// </summary>
    private int _newLevel;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"newLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int newLevel
    {
      get { return _newLevel; }
      set { _newLevel = value; }
    }
    private int _pos;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int pos
    {
      get { return _pos; }
      set { _pos = value; }
    }
    /// <summary>
    /// A varint 0 or 1 under the Default format.
    /// </summary>
    private bool _result;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
