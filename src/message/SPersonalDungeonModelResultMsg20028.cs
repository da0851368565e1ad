/*
 * Holds one optional PersonalDungeonModelInfo as protobuf field 1, plus an extension store for
 * fields this contract does not declare.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPersonalDungeonModelResultMsg20028")]
  public partial class SPersonalDungeonModelResultMsg20028 : global::ProtoBuf.IExtensible
  {
    public SPersonalDungeonModelResultMsg20028() {}
    
    /// <summary>
    /// Starts null, and a null value is not written. A reader therefore gets null back when the
    /// sender set nothing, so callers must check it before use.
    /// </summary>
    private PersonalDungeonModelInfo _modelInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"modelInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public PersonalDungeonModelInfo modelInfo
    {
      get { return _modelInfo; }
      set { _modelInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
