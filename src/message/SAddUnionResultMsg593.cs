/*
 * Carries two required members, a bool flag and an int unionId. Both are always written, even at
 * false or zero, so a receiver cannot tell a default from an explicitly sent value.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SAddUnionResultMsg593")]
  public partial class SAddUnionResultMsg593 : global::ProtoBuf.IExtensible
  {
    public SAddUnionResultMsg593() {}
    
    private bool _flag;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool flag
    {
      get { return _flag; }
      set { _flag = value; }
    }
    private int _unionId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"unionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int unionId
    {
      get { return _unionId; }
      set { _unionId = value; }
    }
    /// <summary>
    /// Keeps any wire fields this contract does not declare.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
