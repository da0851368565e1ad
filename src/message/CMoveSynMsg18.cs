/*
 * A protobuf-net contract that carries one optional nested message, targetPos, of type Vector2Msg,
 * as field 1.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMoveSynMsg18")]
  public partial class CMoveSynMsg18 : global::ProtoBuf.IExtensible
  {
    public CMoveSynMsg18() {}
    
    /// <summary>
    /// The field starts as null, and protobuf-net writes no field 1 while it stays null. A reader
    /// then sees targetPos as null.
    /// </summary>
    private Vector2Msg _targetPos = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"targetPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Vector2Msg targetPos
    {
      get { return _targetPos; }
      set { _targetPos = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
