/*
 * A protobuf-net contract whose only field is an optional nested PosLevel, starLevel, under field
 * 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSpiritualEquipStarUpResultMsg1574")]
  public partial class SSpiritualEquipStarUpResultMsg1574 : global::ProtoBuf.IExtensible
  {
    public SSpiritualEquipStarUpResultMsg1574() {}
    
    /// <summary>
    /// Null by default; a null value is not serialized, and an absent field 1 leaves it null on
    /// read.
    /// </summary>
    private PosLevel _starLevel = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"starLevel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PosLevel starLevel
    {
      get { return _starLevel; }
      set { _starLevel = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
