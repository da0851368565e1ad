/*
 * Reports a kill as a protobuf-net contract, with a matching set of camp, career, name and sex
 * fields for the killer and for the one killed, plus state, type and a text id. All nine int
 * fields are required and are written on every send, while the two names are optional strings that
 * are skipped when empty. Incoming tags the contract does not know are held in the extension
 * object so they survive a read-write round trip.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BDragonKillMsg442")]
  public partial class BDragonKillMsg442 : global::ProtoBuf.IExtensible
  {
    public BDragonKillMsg442() {}
    
    private int _bekillerCampId;
    /// <summary>
    /// Tags 1 to 11 run in ordinal name order rather than by role; the tag number, not the property
    /// name, identifies a field on the wire, so renaming a property keeps compatibility but
    /// renumbering a tag does not.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bekillerCampId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bekillerCampId
    {
      get { return _bekillerCampId; }
      set { _bekillerCampId = value; }
    }
    private int _bekillerCareer;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bekillerCareer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bekillerCareer
    {
      get { return _bekillerCareer; }
      set { _bekillerCareer = value; }
    }
    /// <summary>
    /// Starts as "" so the getter does not yield null on a fresh or unread message;
    /// DefaultValue("") lets an empty name be left off the wire.
    /// </summary>
    private string _bekillerName = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bekillerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string bekillerName
    {
      get { return _bekillerName; }
      set { _bekillerName = value; }
    }
    private int _bekillerSex;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"bekillerSex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int bekillerSex
    {
      get { return _bekillerSex; }
      set { _bekillerSex = value; }
    }
    private int _killState;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"killState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int killState
    {
      get { return _killState; }
      set { _killState = value; }
    }
    private int _killType;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"killType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int killType
    {
      get { return _killType; }
      set { _killType = value; }
    }
    private int _killerCampId;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"killerCampId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int killerCampId
    {
      get { return _killerCampId; }
      set { _killerCampId = value; }
    }
    private int _killerCareer;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"killerCareer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int killerCareer
    {
      get { return _killerCareer; }
      set { _killerCareer = value; }
    }
    private string _killerName = "";
    /// <summary>
    /// Same rule as bekillerName: an empty killerName is not written and reads back as the initial
    /// "".
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"killerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string killerName
    {
      get { return _killerName; }
      set { _killerName = value; }
    }
    private int _killerSex;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"killerSex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int killerSex
    {
      get { return _killerSex; }
      set { _killerSex = value; }
    }
    private int _txtId;
    /// <summary>
    /// txtId has the highest tag, 11, and like the other ints is a varint: a value of 300 takes the
    /// two bytes 0xAC 0x02 after its tag.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"txtId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int txtId
    {
      get { return _txtId; }
      set { _txtId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
