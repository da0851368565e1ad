/*
 * Carries a boolean, an integer and a repeated list of nested InstanceBoxData messages as fields 1
 * to 3. The two scalars are always written, while the list may be empty.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SInstanceCheckStateMsg682")]
  public partial class SInstanceCheckStateMsg682 : global::ProtoBuf.IExtensible
  {
    public SInstanceCheckStateMsg682() {}
    
    private bool _checkResult;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"checkResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool checkResult
    {
      get { return _checkResult; }
      set { _checkResult = value; }
    }
    private int _instanceGroupId;
    /// <summary>
    /// TwosComplement encodes the int as an ordinary varint, so values from 0 to 127 take one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"instanceGroupId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int instanceGroupId
    {
      get { return _instanceGroupId; }
      set { _instanceGroupId = value; }
    }
    /// <summary>
    /// Each entry is a full InstanceBoxData message, written length-prefixed under tag 3. Received
    /// entries are appended in wire order to the list created here.
    /// </summary>
    private readonly global::System.Collections.Generic.List<InstanceBoxData> _instanceId = new global::System.Collections.Generic.List<InstanceBoxData>();
    [global::ProtoBuf.ProtoMember(3, Name=@"instanceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<InstanceBoxData> instanceId
    {
      get { return _instanceId; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
