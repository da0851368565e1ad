/*
 * Holds five protobuf-net fields. Three are required ints (putType, posId, diagramId) that are
 * written every time. The other two, equipItemId and bagType, are optional and are left off the
 * wire when they equal their declared defaults. Unknown tags read from the stream are kept in
 * extensionObject and written back on the next serialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CPutOnOffEightDiagramEquipMsg2488")]
  public class CPutOnOffEightDiagramEquipMsg2488 : global::ProtoBuf.IExtensible
  {
    private int _putType;
    private int _posId;
    /// <summary>
    /// Starts at the same value as its DefaultValue attribute, so a fresh instance serializes
    /// without tag 3. Keep the two in step, or an untouched instance would start writing the field.
    /// </summary>
    private string _equipItemId = "";
    private int _bagType = default(int);
    private int _diagramId;
    private global::ProtoBuf.IExtension extensionObject;
    
    /// <summary>
    /// TwosComplement is plain varint encoding. A negative value such as -1 takes ten bytes on the
    /// wire, while 1 takes one byte.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"putType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int putType
    {
      get { return _putType; }
      set { _putType = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"posId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int posId
    {
      get { return _posId; }
      set { _posId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"equipItemId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string equipItemId
    {
      get { return _equipItemId; }
      set { _equipItemId = value; }
    }
    /// <summary>
    /// Because the default is zero, a bagType of 0 is not written, and the receiver cannot tell it
    /// from an unset field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bagType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int bagType
    {
      get { return _bagType; }
      set { _bagType = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"diagramId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int diagramId
    {
      get { return _diagramId; }
      set { _diagramId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
