/*
 * Reports a required bool isSuccess with two required ints, planId and type, at tags 1 to 3. All
 * three are required, so false and zero are written explicitly instead of being omitted.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateSkillPlanMsg2729")]
  public partial class SUpdateSkillPlanMsg2729 : global::ProtoBuf.IExtensible
  {
    public SUpdateSkillPlanMsg2729() {}
    
    private bool _isSuccess;
    /// <summary>
    /// DataFormat.Default writes a bool as a one-byte varint of 0 or 1.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isSuccess
    {
      get { return _isSuccess; }
      set { _isSuccess = value; }
    }
    private int _planId;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"planId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int planId
    {
      get { return _planId; }
      set { _planId = value; }
    }
    private int _type;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    /// <summary>
    /// Collects unknown tags met while reading, so fields this contract does not declare survive a
    /// read-then-write round trip.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
