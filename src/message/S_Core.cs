/*
 * Defines protobuf-net data contracts that are serialized as Protocol Buffers messages. They are
 * plain classes whose properties map to numbered fields, with no logic beyond get and set.
 * CTempletSwallowMsg2002 and CTempletInlayMsg2004 each wrap a nested request object holding a
 * moduleId and a list of IntIntKeyVal entries. The result types pair a bool result with an
 * optional TempletSwallowInfo or TempletInlayInfo snapshot, and STempletSysInfoListMsg2009 nests
 * those same info types inside per-function wrapper lists. Every class implements IExtensible, so
 * fields the contract does not declare survive a read-then-write round trip, and each field's
 * identity on the wire is its ProtoMember tag number, not its C# property name.
 */
namespace message
{
  /// <summary>
  /// Four required ints sit at tags 2 through 5 with no tag 1. When a reader meets a tag this class
  /// does not map, it keeps that field in the extension object instead of failing.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TempletSwallowInfo")]
  public class TempletSwallowInfo : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// After the parameterless constructor these fields are 0. Because every member is IsRequired,
    /// the writer emits them even when they are 0, so a zero exp or grade is sent explicitly rather
    /// than omitted.
    /// </summary>
    private int _moduleId;
    private int _exp;
    private int _grade;
    private int _failNum;
    /// <summary>
    /// Starts null and is filled only when incoming data carries tags this class does not map, or
    /// when GetExtensionObject is called with createIfMissing true. The same pattern repeats in
    /// every class below.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// protobuf-net creates instances through this parameterless constructor during
    /// deserialization. Removing it, or replacing it with one that takes parameters, would stop the
    /// type from being read.
    /// </summary>
    public TempletSwallowInfo() {}
    
    /// <summary>
    /// IsRequired makes the writer emit this field on every serialization, including when it is 0.
    /// TwosComplement encodes it as a plain varint, so a small positive moduleId takes one byte,
    /// while any negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"moduleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int moduleId
    {
      get { return _moduleId; }
      set { _moduleId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int exp
    {
      get { return _exp; }
      set { _exp = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"grade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grade
    {
      get { return _grade; }
      set { _grade = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"failNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int failNum
    {
      get { return _failNum; }
      set { _failNum = value; }
    }
    /// <summary>
    /// This explicit interface implementation is reachable only through IExtensible.
    /// Extensible.GetExtensionObject lazily creates the backing extension through the ref parameter
    /// when createIfMissing is true; otherwise it returns whatever is stored, which may be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Wraps one ReqTempletSwallowInfo together with sysId, functionId and type. The tags are 1, 2, 4
  /// and 5, so a sender that writes a tag 3 has it kept as extension data here.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTempletSwallowMsg2002")]
  public class CTempletSwallowMsg2002 : global::ProtoBuf.IExtensible
  {
    private int _sysId;
    /// <summary>
    /// There is no initializer, so this reference stays null until it is assigned or read from
    /// data. Code that reaches into reqTempletSwallowInfo.itemIds must set or check it first.
    /// </summary>
    private ReqTempletSwallowInfo _reqTempletSwallowInfo;
    private int _functionId;
    private int _type;
    private global::ProtoBuf.IExtension extensionObject;
    public CTempletSwallowMsg2002() {}
    
    /// <summary>
    /// sysId is tag 1 in every message class below that declares it. Only the surrounding contract,
    /// not the tag, tells which message a given sysId belongs to.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sysId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sysId
    {
      get { return _sysId; }
      set { _sysId = value; }
    }
    /// <summary>
    /// With DataFormat.Default on a class-typed member, the nested object is written as a
    /// length-delimited submessage under tag 2, and its own fields are encoded inside that block.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"reqTempletSwallowInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ReqTempletSwallowInfo reqTempletSwallowInfo
    {
      get { return _reqTempletSwallowInfo; }
      set { _reqTempletSwallowInfo = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"functionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int functionId
    {
      get { return _functionId; }
      set { _functionId = value; }
    }
    /// <summary>
    /// In STempletSwallowResultMsg2003, functionId and type sit at tags 6 and 7 instead of 4 and 5.
    /// Values therefore move between the two message types by property assignment, never by reusing
    /// bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Carries a required moduleId at tag 2 and a repeated IntIntKeyVal list at tag 3. No field 1 is
  /// declared.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqTempletSwallowInfo")]
  public class ReqTempletSwallowInfo : global::ProtoBuf.IExtensible
  {
    private int _moduleId;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The list is created once and readonly, so it is never null. protobuf-net fills it by adding
    /// elements through the getter because there is no setter, so deserializing into an instance
    /// that already holds items appends to them rather than replacing them.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IntIntKeyVal> _itemIds = new global::System.Collections.Generic.List<IntIntKeyVal>();
    public ReqTempletSwallowInfo() {}
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"moduleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int moduleId
    {
      get { return _moduleId; }
      set { _moduleId = value; }
    }
    /// <summary>
    /// Repeated fields carry no IsRequired. Each element is written as its own tag-3 submessage in
    /// list order, and an empty list writes nothing and reads back as empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, Name=@"itemIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IntIntKeyVal> itemIds
    {
      get { return _itemIds; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// The tags are 1, 2, 3, 5, 6 and 7, with no tag 4. Only templetSwallowInfo is optional; every
  /// scalar is always written.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STempletSwallowResultMsg2003")]
  public class STempletSwallowResultMsg2003 : global::ProtoBuf.IExtensible
  {
    private int _sysId;
    /// <summary>
    /// The explicit null matches DefaultValue(null) on the property. When the value is null, the
    /// submessage is left out entirely, so a reader sees null rather than an empty
    /// TempletSwallowInfo.
    /// </summary>
    private TempletSwallowInfo _templetSwallowInfo = null;
    private bool _result;
    private int _swallowExp;
    private int _functionId;
    private int _type;
    private global::ProtoBuf.IExtension extensionObject;
    public STempletSwallowResultMsg2003() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sysId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sysId
    {
      get { return _sysId; }
      set { _sysId = value; }
    }
    /// <summary>
    /// IsRequired false plus DefaultValue(null) means the snapshot can be absent even when result
    /// is written. Readers must null-check before touching exp, grade or failNum.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"templetSwallowInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public TempletSwallowInfo templetSwallowInfo
    {
      get { return _templetSwallowInfo; }
      set { _templetSwallowInfo = value; }
    }
    /// <summary>
    /// A bool is encoded as a varint 0 or 1. Because it is required, false is written too, so data
    /// produced by this class always contains the result field.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    /// <summary>
    /// This value travels independently of templetSwallowInfo.exp and is still sent when
    /// templetSwallowInfo is null, because it is a required scalar.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"swallowExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int swallowExp
    {
      get { return _swallowExp; }
      set { _swallowExp = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"functionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int functionId
    {
      get { return _functionId; }
      set { _functionId = value; }
    }
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int type
    {
      get { return _type; }
      set { _type = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// The tags are 2, 5, 4 and 6 in declaration order. protobuf-net writes members in ascending tag
  /// order, so on the wire grade comes before the hole list whatever order the properties appear in
  /// here.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TempletInlayInfo")]
  public class TempletInlayInfo : global::ProtoBuf.IExtensible
  {
    private int _moduleId;
    /// <summary>
    /// Each TempletInlayHoleInfo itself holds a list of IntIntKeyVal, so a full inlay record is
    /// three levels deep: info, holes, then item entries. The readonly list is never null and is
    /// appended to on read.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TempletInlayHoleInfo> _templetInlayHoleInfo = new global::System.Collections.Generic.List<TempletInlayHoleInfo>();
    private int _grade;
    private int _failNum;
    private global::ProtoBuf.IExtension extensionObject;
    public TempletInlayInfo() {}
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"moduleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int moduleId
    {
      get { return _moduleId; }
      set { _moduleId = value; }
    }
    [global::ProtoBuf.ProtoMember(5, Name=@"templetInlayHoleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TempletInlayHoleInfo> templetInlayHoleInfo
    {
      get { return _templetInlayHoleInfo; }
    }
  
    /// <summary>
    /// grade and failNum keep the names used in TempletSwallowInfo but sit at tags 4 and 6 here
    /// versus 4 and 5 there. The two info types are therefore not interchangeable on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"grade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int grade
    {
      get { return _grade; }
      set { _grade = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"failNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int failNum
    {
      get { return _failNum; }
      set { _failNum = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Unlike the other info types, this one starts at tag 1. It holds a required holeId and a
  /// repeated list of IntIntKeyVal at tag 2.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TempletInlayHoleInfo")]
  public class TempletInlayHoleInfo : global::ProtoBuf.IExtensible
  {
    private int _holeId;
    /// <summary>
    /// List imposes no uniqueness, so duplicate entries are kept and written as separate tag-2
    /// submessages in list order.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IntIntKeyVal> _useItemList = new global::System.Collections.Generic.List<IntIntKeyVal>();
    private global::ProtoBuf.IExtension extensionObject;
    public TempletInlayHoleInfo() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"holeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int holeId
    {
      get { return _holeId; }
      set { _holeId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, Name=@"useItemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IntIntKeyVal> useItemList
    {
      get { return _useItemList; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Has the same layout as CTempletSwallowMsg2002 at tags 1, 2 and 4, but has no type field. The
  /// hole being targeted travels inside ReqTempletInlayInfo.holeId instead.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTempletInlayMsg2004")]
  public class CTempletInlayMsg2004 : global::ProtoBuf.IExtensible
  {
    private int _sysId;
    /// <summary>
    /// This reference is null until set, just as in CTempletSwallowMsg2002, so callers must assign
    /// it before reading through it.
    /// </summary>
    private ReqTempletInlayInfo _reqTempletInlayInfo;
    private int _functionId;
    private global::ProtoBuf.IExtension extensionObject;
    public CTempletInlayMsg2004() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sysId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sysId
    {
      get { return _sysId; }
      set { _sysId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"reqTempletInlayInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public ReqTempletInlayInfo reqTempletInlayInfo
    {
      get { return _reqTempletInlayInfo; }
      set { _reqTempletInlayInfo = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"functionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int functionId
    {
      get { return _functionId; }
      set { _functionId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Shares tags 2 and 3 with ReqTempletSwallowInfo and adds a required holeId at tag 4. A
  /// ReqTempletSwallowInfo reading this data would keep holeId only as extension data.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ReqTempletInlayInfo")]
  public class ReqTempletInlayInfo : global::ProtoBuf.IExtensible
  {
    private int _moduleId;
    private int _holeId;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// The field is declared after extensionObject, but field order in the class has no effect on
    /// encoding; only the tag numbers do.
    /// </summary>
    private readonly global::System.Collections.Generic.List<IntIntKeyVal> _itemIds = new global::System.Collections.Generic.List<IntIntKeyVal>();
    public ReqTempletInlayInfo() {}
    
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"moduleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int moduleId
    {
      get { return _moduleId; }
      set { _moduleId = value; }
    }
    [global::ProtoBuf.ProtoMember(3, Name=@"itemIds", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<IntIntKeyVal> itemIds
    {
      get { return _itemIds; }
    }
  
    /// <summary>
    /// Because this holeId is required, it is written even when it is 0, unlike the optional holeId
    /// in STempletInlayResultMsg2005.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"holeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int holeId
    {
      get { return _holeId; }
      set { _holeId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Tags 1 to 4 are required, except that templetInlayInfo at tag 2 is optional, and holeId at tag
  /// 5 is optional with a default of 0.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STempletInlayResultMsg2005")]
  public class STempletInlayResultMsg2005 : global::ProtoBuf.IExtensible
  {
    private int _sysId;
    private TempletInlayInfo _templetInlayInfo = null;
    private bool _result;
    private int _functionId;
    /// <summary>
    /// default(int) is 0 and matches DefaultValue(default(int)) on the property. A holeId of 0 is
    /// therefore not written, and an absent tag reads back as 0, so the receiver cannot tell hole 0
    /// from no hole sent.
    /// </summary>
    private int _holeId = default(int);
    private global::ProtoBuf.IExtension extensionObject;
    public STempletInlayResultMsg2005() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sysId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sysId
    {
      get { return _sysId; }
      set { _sysId = value; }
    }
    /// <summary>
    /// When this is null it is omitted from the output, so a false result can arrive with no inlay
    /// snapshot at all.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"templetInlayInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public TempletInlayInfo templetInlayInfo
    {
      get { return _templetInlayInfo; }
      set { _templetInlayInfo = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"functionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int functionId
    {
      get { return _functionId; }
      set { _functionId = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"holeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int holeId
    {
      get { return _holeId; }
      set { _holeId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Carries moduleId directly at tag 2 rather than inside a nested request object. It declares
  /// tags 1, 2 and 4, with nothing at tag 3.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTempletInlayUpGradeMsg2006")]
  public class CTempletInlayUpGradeMsg2006 : global::ProtoBuf.IExtensible
  {
    private int _sysId;
    private int _moduleId;
    private int _functionId;
    private global::ProtoBuf.IExtension extensionObject;
    public CTempletInlayUpGradeMsg2006() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sysId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sysId
    {
      get { return _sysId; }
      set { _sysId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"moduleId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int moduleId
    {
      get { return _moduleId; }
      set { _moduleId = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"functionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int functionId
    {
      get { return _functionId; }
      set { _functionId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Matches STempletInlayResultMsg2005 type for type on tags 1 to 4 but has no holeId, so a holeId
  /// read from 2005-shaped data would land in the extension object here.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STempletInlayUpGradeResultMsg2007")]
  public class STempletInlayUpGradeResultMsg2007 : global::ProtoBuf.IExtensible
  {
    private int _sysId;
    private TempletInlayInfo _templetInlayInfo = null;
    private bool _result;
    private int _functionId;
    private global::ProtoBuf.IExtension extensionObject;
    public STempletInlayUpGradeResultMsg2007() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sysId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sysId
    {
      get { return _sysId; }
      set { _sysId = value; }
    }
    /// <summary>
    /// This optional snapshot is skipped when null, exactly like templetInlayInfo in
    /// STempletInlayResultMsg2005.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"templetInlayInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public TempletInlayInfo templetInlayInfo
    {
      get { return _templetInlayInfo; }
      set { _templetInlayInfo = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"functionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int functionId
    {
      get { return _functionId; }
      set { _functionId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Holds only sysId. Because that field is required, even a sysId of 0 is written, so the encoded
  /// message is never empty.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CTempletSysInfoMsg2008")]
  public class CTempletSysInfoMsg2008 : global::ProtoBuf.IExtensible
  {
    private int _sysId;
    private global::ProtoBuf.IExtension extensionObject;
    public CTempletSysInfoMsg2008() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sysId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sysId
    {
      get { return _sysId; }
      set { _sysId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Combines three per-function lists, a swallowExp total and a list of function ids. Each list
  /// element is a wrapper holding a functionId and its own list of info records.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STempletSysInfoListMsg2009")]
  public class STempletSysInfoListMsg2009 : global::ProtoBuf.IExtensible
  {
    private int _sysId;
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// All three lists are readonly and initialized here, so they are never null. Reading appends
    /// into them, so reusing an instance for a second read accumulates entries from both payloads.
    /// </summary>
    private readonly global::System.Collections.Generic.List<TempletStrengthenFunctionInfo> _templetStrengthenFunctionInfo = new global::System.Collections.Generic.List<TempletStrengthenFunctionInfo>();
    private readonly global::System.Collections.Generic.List<TempletSwallowFunctionInfo> _templetSwallowFunctionInfo = new global::System.Collections.Generic.List<TempletSwallowFunctionInfo>();
    private readonly global::System.Collections.Generic.List<TempletInlayFunctionInfo> _templetInlayFunctionInfo = new global::System.Collections.Generic.List<TempletInlayFunctionInfo>();
    private int _swallowExp;
    private readonly global::System.Collections.Generic.List<int> _functionIds = new global::System.Collections.Generic.List<int>();
    public STempletSysInfoListMsg2009() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sysId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sysId
    {
      get { return _sysId; }
      set { _sysId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, Name=@"templetStrengthenFunctionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TempletStrengthenFunctionInfo> templetStrengthenFunctionInfo
    {
      get { return _templetStrengthenFunctionInfo; }
    }
  
    [global::ProtoBuf.ProtoMember(3, Name=@"templetSwallowFunctionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TempletSwallowFunctionInfo> templetSwallowFunctionInfo
    {
      get { return _templetSwallowFunctionInfo; }
    }
  
    [global::ProtoBuf.ProtoMember(4, Name=@"templetInlayFunctionInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TempletInlayFunctionInfo> templetInlayFunctionInfo
    {
      get { return _templetInlayFunctionInfo; }
    }
  
    /// <summary>
    /// swallowExp is required and is written even when 0. It is separate from the exp values inside
    /// the nested TempletSwallowInfo records.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"swallowExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int swallowExp
    {
      get { return _swallowExp; }
      set { _swallowExp = value; }
    }
    /// <summary>
    /// This repeated int is declared without IsPacked, so the writer emits each id as its own tag-6
    /// varint, and the list keeps the order in which ids were added or read.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"functionIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> functionIds
    {
      get { return _functionIds; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Holds functionId at tag 4 and its list at tag 2, the same layout as TempletSwallowFunctionInfo
  /// and TempletInlayFunctionInfo. Only the declared element type decides how the tag-2 submessages
  /// are read.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TempletStrengthenFunctionInfo")]
  public class TempletStrengthenFunctionInfo : global::ProtoBuf.IExtensible
  {
    private int _functionId;
    private readonly global::System.Collections.Generic.List<TempletStrengthenInfo> _templetStrengthenInfo = new global::System.Collections.Generic.List<TempletStrengthenInfo>();
    private global::ProtoBuf.IExtension extensionObject;
    public TempletStrengthenFunctionInfo() {}
    
    [global::ProtoBuf.ProtoMember(2, Name=@"templetStrengthenInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TempletStrengthenInfo> templetStrengthenInfo
    {
      get { return _templetStrengthenInfo; }
    }
  
    /// <summary>
    /// functionId is required and has the higher tag, so it is written after all tag-2 list
    /// elements even though the list may be long.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"functionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int functionId
    {
      get { return _functionId; }
      set { _functionId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Groups TempletSwallowInfo records under one functionId. An empty list still produces a message
  /// containing the required functionId.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TempletSwallowFunctionInfo")]
  public class TempletSwallowFunctionInfo : global::ProtoBuf.IExtensible
  {
    private int _functionId;
    private readonly global::System.Collections.Generic.List<TempletSwallowInfo> _templetSwallowInfo = new global::System.Collections.Generic.List<TempletSwallowInfo>();
    private global::ProtoBuf.IExtension extensionObject;
    public TempletSwallowFunctionInfo() {}
    
    [global::ProtoBuf.ProtoMember(2, Name=@"templetSwallowInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TempletSwallowInfo> templetSwallowInfo
    {
      get { return _templetSwallowInfo; }
    }
  
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"functionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int functionId
    {
      get { return _functionId; }
      set { _functionId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Groups TempletInlayInfo records, each with its own hole list, under one functionId, using the
  /// same tags 2 and 4 as the other wrappers.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TempletInlayFunctionInfo")]
  public class TempletInlayFunctionInfo : global::ProtoBuf.IExtensible
  {
    private int _functionId;
    private readonly global::System.Collections.Generic.List<TempletInlayInfo> _templetInlayInfo = new global::System.Collections.Generic.List<TempletInlayInfo>();
    private global::ProtoBuf.IExtension extensionObject;
    public TempletInlayFunctionInfo() {}
    
    [global::ProtoBuf.ProtoMember(2, Name=@"templetInlayInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TempletInlayInfo> templetInlayInfo
    {
      get { return _templetInlayInfo; }
    }
  
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"functionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int functionId
    {
      get { return _functionId; }
      set { _functionId = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Carries only sysId and a repeated function id list. The ids sit at tag 2 here, whereas
  /// STempletSysInfoListMsg2009 puts them at tag 6.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STempletSysFunctionInfoMsg2010")]
  public class STempletSysFunctionInfoMsg2010 : global::ProtoBuf.IExtensible
  {
    private int _sysId;
    private readonly global::System.Collections.Generic.List<int> _functionIds = new global::System.Collections.Generic.List<int>();
    private global::ProtoBuf.IExtension extensionObject;
    public STempletSysFunctionInfoMsg2010() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"sysId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int sysId
    {
      get { return _sysId; }
      set { _sysId = value; }
    }
    /// <summary>
    /// The list is unpacked, written one varint per element in order, and appended to when read
    /// because it has no setter.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name=@"functionIds", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> functionIds
    {
      get { return _functionIds; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// A flat record with tags 1 through 11 and no gaps. Eight scalars are required, openServerDay
  /// and rewardItem are optional, and rewardDay is repeated.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TempleZeroBuyData")]
  public class TempleZeroBuyData : global::ProtoBuf.IExtensible
  {
    private int _dataId;
    /// <summary>
    /// The string fields have no initializer, so they are null until assigned or read from data.
    /// </summary>
    private string _Display_name;
    private string _model_ID;
    private string _price;
    private int _plusGS;
    private int _backmoney;
    private bool _isbought;
    private int _leftDay;
    private int _openServerDay = default(int);
    private readonly global::System.Collections.Generic.List<int> _rewardDay = new global::System.Collections.Generic.List<int>();
    private ItemPair _rewardItem = null;
    private global::ProtoBuf.IExtension extensionObject;
    public TempleZeroBuyData() {}
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int dataId
    {
      get { return _dataId; }
      set { _dataId = value; }
    }
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Display_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Display_name
    {
      get { return _Display_name; }
      set { _Display_name = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"model_ID", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string model_ID
    {
      get { return _model_ID; }
      set { _model_ID = value; }
    }
    /// <summary>
    /// price is a string, not a number. Any arithmetic on it needs parsing first, and sorting by it
    /// compares text, so "10" orders before "9".
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string price
    {
      get { return _price; }
      set { _price = value; }
    }
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"plusGS", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int plusGS
    {
      get { return _plusGS; }
      set { _plusGS = value; }
    }
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"backmoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int backmoney
    {
      get { return _backmoney; }
      set { _backmoney = value; }
    }
    /// <summary>
    /// This bool is required, so false is written explicitly, just like result in the swallow and
    /// inlay result messages.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"isbought", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isbought
    {
      get { return _isbought; }
      set { _isbought = value; }
    }
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"leftDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int leftDay
    {
      get { return _leftDay; }
      set { _leftDay = value; }
    }
    /// <summary>
    /// An openServerDay of 0 matches DefaultValue and is not written, so a reader cannot
    /// distinguish 0 from an absent value.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"openServerDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int openServerDay
    {
      get { return _openServerDay; }
      set { _openServerDay = value; }
    }
    /// <summary>
    /// The readonly, unpacked list of ints is written one tag-10 varint per element, preserves
    /// order and duplicates, and writes nothing when empty.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, Name=@"rewardDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> rewardDay
    {
      get { return _rewardDay; }
    }
  
    /// <summary>
    /// The optional submessage is omitted when null, so readers must null-check rewardItem before
    /// use.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"rewardItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public ItemPair rewardItem
    {
      get { return _rewardItem; }
      set { _rewardItem = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
  
  /// <summary>
  /// Declares no fields, so a fresh instance serializes to zero bytes, which is still a valid
  /// protobuf message. Any fields that do arrive are kept only in the extension object.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequireZeroBuyInfo2011")]
  public class CRequireZeroBuyInfo2011 : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    public CRequireZeroBuyInfo2011() {}
    
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
