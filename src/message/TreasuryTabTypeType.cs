/*
 * Pairs a required int index with an optional string tabName as a protobuf message. protobuf-net
 * always writes index and leaves tabName out while it equals its "" default.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TreasuryTabTypeType")]
  public partial class TreasuryTabTypeType : global::ProtoBuf.IExtensible
  {
    public TreasuryTabTypeType() {}
    
    private int _index;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int index
    {
      get { return _index; }
      set { _index = value; }
    }
    private string _tabName = "";
    /// <summary>
    /// When tag 2 is missing or empty, the reader gets "", not null.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"tabName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string tabName
    {
      get { return _tabName; }
      set { _tabName = value; }
    }
    /// <summary>
    /// Keeps tags not declared here so they pass through a read and write unchanged.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
