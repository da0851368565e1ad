/*
 * Carries a required bool and an optional nested DragonRolePeakFightInfo as a protobuf-net
 * contract. The serializer reads and writes the properties by their ProtoMember numbers. The
 * extension object keeps any fields this class does not declare.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SEndPVPMatchMsg2538")]
  public partial class SEndPVPMatchMsg2538 : global::ProtoBuf.IExtensible
  {
    public SEndPVPMatchMsg2538() {}
    
    private bool _result;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// Stays null when field 2 is absent, so readers must check it before use; a null value is not
    /// written.
    /// </summary>
    private DragonRolePeakFightInfo _targetInfo = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"targetInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public DragonRolePeakFightInfo targetInfo
    {
      get { return _targetInfo; }
      set { _targetInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
