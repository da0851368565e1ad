/*
 * Declares a protobuf-net contract with a repeated OperationLibInfo list, libData, under tag 1 and
 * two required ints, operation and operationAddPram, under tags 2 and 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateOperationMsg1330")]
  public partial class SUpdateOperationMsg1330 : global::ProtoBuf.IExtensible
  {
    public SUpdateOperationMsg1330() {}
    
    /// <summary>
    /// Getter-only list filled in place during deserialization; an empty list writes nothing, so
    /// absent and empty cannot be told apart on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<OperationLibInfo> _libData = new global::System.Collections.Generic.List<OperationLibInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"libData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<OperationLibInfo> libData
    {
      get { return _libData; }
    }
  
    private int _operation;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"operation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int operation
    {
      get { return _operation; }
      set { _operation = value; }
    }
    /// <summary>
    /// Tag 3 binds this field on the wire; renaming the property does not change the binary
    /// encoding as long as the tag stays 3.
    /// </summary>
    private int _operationAddPram;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"operationAddPram", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int operationAddPram
    {
      get { return _operationAddPram; }
      set { _operationAddPram = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
