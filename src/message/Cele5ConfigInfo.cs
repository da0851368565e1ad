/*
 * Declares a protobuf-net contract with an optional string context in field 1, required integers
 * id, sort and state in fields 2, 4 and 5, and a repeated list of IntIntKeyVal rewards in field 3.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Cele5ConfigInfo")]
  public partial class Cele5ConfigInfo : global::ProtoBuf.IExtensible
  {
    public Cele5ConfigInfo() {}
    
    /// <summary>
    /// An empty context is omitted on write and read back as "".
    /// </summary>
    private string _context = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"context", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string context
    {
      get { return _context; }
      set { _context = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    /// <summary>
    /// Rewards stay in wire order and are not deduplicated; an empty list is not written, so a
    /// receiver sees an empty list, not null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IntIntKeyVal> _rewards = new global::System.Collections.Generic.List<IntIntKeyVal>();
    [global::ProtoBuf.ProtoMember(3, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IntIntKeyVal> rewards
    {
      get { return _rewards; }
    }
  
    /// <summary>
    /// sort is only carried here; no ordering of a collection by it happens in this class.
    /// </summary>
    private int _sort;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"sort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sort
    {
      get { return _sort; }
      set { _sort = value; }
    }
    private int _state;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int state
    {
      get { return _state; }
      set { _state = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
