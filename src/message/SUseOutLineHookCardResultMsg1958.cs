/*
 * Returns a required int currOutlineHookTime and a required bool result at tags 1 and 2. Both are
 * always serialized, so a false result still carries a time value.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUseOutLineHookCardResultMsg1958")]
  public partial class SUseOutLineHookCardResultMsg1958 : global::ProtoBuf.IExtensible
  {
    public SUseOutLineHookCardResultMsg1958() {}
    
    private int _currOutlineHookTime;
    /// <summary>
    /// The class keeps no unit or range for this value; any int round-trips, with negative values
    /// costing ten bytes as varints.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currOutlineHookTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currOutlineHookTime
    {
      get { return _currOutlineHookTime; }
      set { _currOutlineHookTime = value; }
    }
    private bool _result;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
