/*
 * A protobuf-net contract with two parallel groups of fields, named second and first. Each group
 * holds a bag type int, an id string, an on flag and a list of lock ids. The second group takes
 * fields 1 to 4 and the first takes fields 5 to 8, so the field numbers do not follow the
 * first/second naming. The ints and bools are required, the ids are optional strings, and the
 * lists are repeated fields.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMountEquipCombineMsg731")]
  public partial class CMountEquipCombineMsg731 : global::ProtoBuf.IExtensible
  {
    public CMountEquipCombineMsg731() {}
    
    private int _equipSecondBagtype;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"equipSecondBagtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equipSecondBagtype
    {
      get { return _equipSecondBagtype; }
      set { _equipSecondBagtype = value; }
    }
    /// <summary>
    /// The id is omitted from the stream when it equals "". A reader that finds no field 2 leaves
    /// this "" in place.
    /// </summary>
    private string _equipSecondId = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"equipSecondId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string equipSecondId
    {
      get { return _equipSecondId; }
      set { _equipSecondId = value; }
    }
    private bool _equipSecondIsOn;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"equipSecondIsOn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool equipSecondIsOn
    {
      get { return _equipSecondIsOn; }
      set { _equipSecondIsOn = value; }
    }
    /// <summary>
    /// The list is readonly with only a getter, so callers fill it in place, and protobuf-net adds
    /// elements it reads to this existing list. An empty list writes nothing. The member is not
    /// packed, so each element is sent with its own tag.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _equipSecondLockId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(4, Name=@"equipSecondLockId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> equipSecondLockId
    {
      get { return _equipSecondLockId; }
    }
  
    private int _equipfirstBagtype;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"equipfirstBagtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int equipfirstBagtype
    {
      get { return _equipfirstBagtype; }
      set { _equipfirstBagtype = value; }
    }
    private string _equipfirstId = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"equipfirstId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string equipfirstId
    {
      get { return _equipfirstId; }
      set { _equipfirstId = value; }
    }
    private bool _equipfirstIsOn;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"equipfirstIsOn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool equipfirstIsOn
    {
      get { return _equipfirstIsOn; }
      set { _equipfirstIsOn = value; }
    }
    /// <summary>
    /// equipfirstLockId follows the same rules as equipSecondLockId: it is filled in place,
    /// appended to on read, and writes nothing when empty.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _equipfirstLockId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(8, Name=@"equipfirstLockId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> equipfirstLockId
    {
      get { return _equipfirstLockId; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
