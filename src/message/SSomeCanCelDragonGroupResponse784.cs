/*
 * A protobuf-net contract with a single optional nested OperateSomeResult, cancelRole, under field
 * 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSomeCanCelDragonGroupResponse784")]
  public partial class SSomeCanCelDragonGroupResponse784 : global::ProtoBuf.IExtensible
  {
    public SSomeCanCelDragonGroupResponse784() {}
    
    /// <summary>
    /// Null by default and not written while null, so a message carrying no field 1 leaves
    /// cancelRole null for the reader.
    /// </summary>
    private OperateSomeResult _cancelRole = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cancelRole", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public OperateSomeResult cancelRole
    {
      get { return _cancelRole; }
      set { _cancelRole = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
