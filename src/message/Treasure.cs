/*
 * Represents one item as a protobuf message: an optional nested ChartInfo, a repeated list of
 * ElementStoneGroup, required int grade, id and level, and a required bool used. protobuf-net
 * encodes the nested and listed objects as embedded messages under tags 1 and 2 and the scalars as
 * varints. The list is created once and filled in place on deserialization.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Treasure")]
  public partial class Treasure : global::ProtoBuf.IExtensible
  {
    public Treasure() {}
    
    /// <summary>
    /// chartInfo starts as null and is written only when set. A received message without tag 1
    /// leaves it null, so readers must check for null before using it.
    /// </summary>
    private ChartInfo _chartInfo = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"chartInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ChartInfo chartInfo
    {
      get { return _chartInfo; }
      set { _chartInfo = value; }
    }
    /// <summary>
    /// The readonly list gets one tag-2 entry per element. Decoding into an existing Treasure
    /// appends to the groups it already holds instead of clearing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ElementStoneGroup> _elementStoneGroups = new global::System.Collections.Generic.List<ElementStoneGroup>();
    [global::ProtoBuf.ProtoMember(2, Name=@"elementStoneGroups", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ElementStoneGroup> elementStoneGroups
    {
      get { return _elementStoneGroups; }
    }
  
    private int _grade;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"grade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grade
    {
      get { return _grade; }
      set { _grade = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private int _level;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int level
    {
      get { return _level; }
      set { _level = value; }
    }
    private bool _used;
    /// <summary>
    /// used is required, so false is written as an explicit 0 and not omitted.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"used", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool used
    {
      get { return _used; }
      set { _used = value; }
    }
    /// <summary>
    /// Holds tags this class does not declare, so they survive a read and are written back on the
    /// next write.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
