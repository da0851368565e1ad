/*
 * Describes a protobuf-net message holding a repeated list of StarHole entries, a required integer
 * and a repeated list of plain integers. Both lists belong to the object, are created with it and
 * are filled in place by the serializer.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ChartInfo")]
  public partial class ChartInfo : global::ProtoBuf.IExtensible
  {
    public ChartInfo() {}
    
    /// <summary>
    /// Entries from field 1 are appended in the order read; the list never becomes null.
    /// </summary>
    private readonly global::System.Collections.Generic.List<StarHole> _holes = new global::System.Collections.Generic.List<StarHole>();
    [global::ProtoBuf.ProtoMember(1, Name=@"holes", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<StarHole> holes
    {
      get { return _holes; }
    }
  
    private int _level;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    /// <summary>
    /// No IsPacked is set, so each integer is written as its own field 3 entry with its own tag
    /// rather than as one packed block. The list order is kept on the wire.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _stuntStocks = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"stuntStocks", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> stuntStocks
    {
      get { return _stuntStocks; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
