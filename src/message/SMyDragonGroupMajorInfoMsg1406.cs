/*
 * Defines a protobuf-net message that wraps one optional nested MyDragonGroupMajorInfo as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SMyDragonGroupMajorInfoMsg1406")]
  public partial class SMyDragonGroupMajorInfoMsg1406 : global::ProtoBuf.IExtensible
  {
    public SMyDragonGroupMajorInfoMsg1406() {}
    
    /// <summary>
    /// Starts null. A null value is not written, and a message without field 1 reads back with info
    /// still null, so callers must check it.
    /// </summary>
    private MyDragonGroupMajorInfo _info = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public MyDragonGroupMajorInfo info
    {
      get { return _info; }
      set { _info = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
