/*
 * Protobuf-net contract carrying one repeated integer field; the list is created with the object
 * and filled by protobuf-net on read.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetTaskFinishCountMsg428")]
  public partial class CGetTaskFinishCountMsg428 : global::ProtoBuf.IExtensible
  {
    public CGetTaskFinishCountMsg428() {}
    
    /// <summary>
    /// Not packed, so each id gets its own tag: ids 5 and 7 write bytes 08 05 08 07, and an empty
    /// list writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _taskIds = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(1, Name=@"taskIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> taskIds
    {
      get { return _taskIds; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
