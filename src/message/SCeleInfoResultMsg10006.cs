/*
 * Bundles up to seven optional nested records, one per typed member from cele1 to cele7, with a
 * required long for the remaining time. Any of the seven may be null after a read, because an
 * omitted field leaves its null default in place.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SCeleInfoResultMsg10006")]
  public partial class SCeleInfoResultMsg10006 : global::ProtoBuf.IExtensible
  {
    public SCeleInfoResultMsg10006() {}
    
    /// <summary>
    /// Each celeN member has its own type, so they cannot be handled through one shared list.
    /// Adding an eighth record needs a new type and a field number of 9 or above, since suplusTime
    /// holds 8.
    /// </summary>
    private Cele1Info _cele1 = null;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cele1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cele1Info cele1
    {
      get { return _cele1; }
      set { _cele1 = value; }
    }
    private Cele2Info _cele2 = null;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"cele2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cele2Info cele2
    {
      get { return _cele2; }
      set { _cele2 = value; }
    }
    private Cele3Info _cele3 = null;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cele3", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cele3Info cele3
    {
      get { return _cele3; }
      set { _cele3 = value; }
    }
    private Cele4Info _cele4 = null;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"cele4", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cele4Info cele4
    {
      get { return _cele4; }
      set { _cele4 = value; }
    }
    private Cele5Info _cele5 = null;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"cele5", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cele5Info cele5
    {
      get { return _cele5; }
      set { _cele5 = value; }
    }
    private Cele6Info _cele6 = null;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"cele6", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cele6Info cele6
    {
      get { return _cele6; }
      set { _cele6 = value; }
    }
    private Cele7Info _cele7 = null;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"cele7", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public Cele7Info cele7
    {
      get { return _cele7; }
      set { _cele7 = value; }
    }
    /// <summary>
    /// Spelled suplusTime in both the property and the contract Name. As a long varint it fits
    /// values past the Int32 range, and being required it is written even when 0.
    /// </summary>
    private long _suplusTime;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"suplusTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long suplusTime
    {
      get { return _suplusTime; }
      set { _suplusTime = value; }
    }
    /// <summary>
    /// A lazily created store for unknown fields, so data from a larger contract is kept when the
    /// message is rewritten.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
