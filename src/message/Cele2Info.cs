/*
 * Declares a protobuf-net contract with six members: required integers itemId and price in fields
 * 1 and 6, optional strings kv, modelId and modelName in fields 2, 4 and 5, and a repeated string
 * list log in field 3. Optional strings default to "" and are left off the wire when empty;
 * required integers are always sent; the log list is read-only and filled in place.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Cele2Info")]
  public partial class Cele2Info : global::ProtoBuf.IExtensible
  {
    public Cele2Info() {}
    
    private int _itemId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"itemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }
    private string _kv = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"kv", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string kv
    {
      get { return _kv; }
      set { _kv = value; }
    }
    /// <summary>
    /// Each entry is its own length-prefixed string with tag 3; duplicates and empty entries are
    /// kept, and order is preserved, since repeated fields are read back in wire order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _log = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(3, Name=@"log", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> log
    {
      get { return _log; }
    }
  
    private string _modelId = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"modelId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string modelId
    {
      get { return _modelId; }
      set { _modelId = value; }
    }
    private string _modelName = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"modelName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string modelName
    {
      get { return _modelName; }
      set { _modelName = value; }
    }
    private int _price;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int price
    {
      get { return _price; }
      set { _price = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
