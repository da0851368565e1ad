/*
 * Declares a protobuf-net contract with an optional string cdkcode in field 1 and a required
 * integer itemId in field 2.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUseCDKMsg1267")]
  public partial class CUseCDKMsg1267 : global::ProtoBuf.IExtensible
  {
    public CUseCDKMsg1267() {}
    
    /// <summary>
    /// Defaults to "" to match the DefaultValue attribute, so an empty code is left off the wire
    /// and a reader that gets no field 1 still sees "" rather than null.
    /// </summary>
    private string _cdkcode = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cdkcode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string cdkcode
    {
      get { return _cdkcode; }
      set { _cdkcode = value; }
    }
    private int _itemId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
