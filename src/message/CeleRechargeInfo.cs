/*
 * Describes a protobuf-net message with three required integers, an optional string and a repeated
 * list of IntIntKeyVal entries, followed by a fourth required integer. Only the list is get-only;
 * every other member can be set directly before serializing.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CeleRechargeInfo")]
  public partial class CeleRechargeInfo : global::ProtoBuf.IExtensible
  {
    public CeleRechargeInfo() {}
    
    /// <summary>
    /// Required, so it is emitted even when it is 0. A reader that gets no field 1 also keeps 0, so
    /// the two cases look the same after reading.
    /// </summary>
    private int _canGet;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"canGet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int canGet
    {
      get { return _canGet; }
      set { _canGet = value; }
    }
    private string _context = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"context", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string context
    {
      get { return _context; }
      set { _context = value; }
    }
    private int _operationLib;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"operationLib", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int operationLib
    {
      get { return _operationLib; }
      set { _operationLib = value; }
    }
    /// <summary>
    /// Elements are added to this one list during deserialization. The list cannot be replaced, so
    /// callers clear it or add to it directly.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IntIntKeyVal> _rewards = new global::System.Collections.Generic.List<IntIntKeyVal>();
    [global::ProtoBuf.ProtoMember(4, Name=@"rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IntIntKeyVal> rewards
    {
      get { return _rewards; }
    }
  
    /// <summary>
    /// Written under field 5, after the list at field 4, because the serializer orders fields by
    /// number rather than by position in the class.
    /// </summary>
    private int _sort;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"sort", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sort
    {
      get { return _sort; }
      set { _sort = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
