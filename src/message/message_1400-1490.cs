/*
 * Declares protobuf-net data contracts, one class per message or embedded record, each a plain set
 * of properties that the serializer reads and writes by the tag number in its ProtoMember
 * attribute rather than by property name or declaration order. WingRefPropInfo is embedded in
 * WingDataInfo, and WingDataInfo is embedded as a length-prefixed sub-message in the wing list
 * message and in the open, level-up and refresh result messages. Every class implements
 * IExtensible, so fields read under tags it does not declare are kept in a lazily created
 * extension object rather than dropped. No class holds logic or shared state: callers fill the
 * properties before serializing and read them after deserializing.
 */
namespace message
{
  /// <summary>
  /// The contract Name repeats the class name, and each class in this namespace follows the same
  /// pattern. Serializable is a separate .NET attribute and has no effect on the protobuf encoding.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CStartExpeditionMsg1464")]
  public class CStartExpeditionMsg1464 : global::ProtoBuf.IExtensible
  {
    
    private int _expeditionIndexNo;
    /// <summary>
    /// IsRequired = true makes protobuf-net write this tag even when the value is 0, so a reader
    /// always sees it. TwosComplement encodes the int as a plain varint: a small positive number
    /// such as 3 takes one byte, but any negative value takes ten.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"expeditionIndexNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int expeditionIndexNo
    {
      get { return _expeditionIndexNo; }
      set { _expeditionIndexNo = value; }
    }
    /// <summary>
    /// Holds fields read under tags this class does not declare. It stays null until the serializer
    /// asks for it with createIfMissing set to true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// Delegates to protobuf-net's helper, which receives the field by reference and allocates the
    /// store into it on first demand. An instance that never meets unknown data therefore never
    /// allocates one.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// A required bool and a required int, followed by two ints under tags 5 and 6. The tag numbers,
  /// not the declaration order, fix each field's place on the wire.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SStartExpeditionResultMsg1465")]
  public class SStartExpeditionResultMsg1465 : global::ProtoBuf.IExtensible
  {
    
    private bool _result;
    /// <summary>
    /// DataFormat.Default writes a bool as a one-byte varint, 0 or 1. Because the tag is required,
    /// false is sent explicitly rather than left out.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    
    private int _expeditionIndexNo;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"expeditionIndexNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int expeditionIndexNo
    {
      get { return _expeditionIndexNo; }
      set { _expeditionIndexNo = value; }
    }
    
    private int _challengeNum;
    /// <summary>
    /// The tags jump from 2 to 5. Only the number in this attribute links the property to the
    /// encoded data, so renumbering it would make old and new peers misread each other's messages.
    /// Data arriving under tag 3 or 4 is kept in the extension object.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"challengeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int challengeNum
    {
      get { return _challengeNum; }
      set { _challengeNum = value; }
    }
    
    /// <summary>
    /// Starts at 0, which matches the DefaultValue below, so a fresh instance omits this tag when
    /// serialized.
    /// </summary>
    private int _hasChallengeNum = default(int);
    /// <summary>
    /// With IsRequired = false and DefaultValue(0), protobuf-net leaves the tag out whenever the
    /// value is 0. A receiver cannot tell an explicit 0 from an absent field, because both read
    /// back as 0. Every later member with this attribute pair behaves the same way.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"hasChallengeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hasChallengeNum
    {
      get { return _hasChallengeNum; }
      set { _hasChallengeNum = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Declares no fields, so with an empty extension object it serializes to an empty payload. Only
  /// its type distinguishes it from the other empty messages here.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"BTeamLeaderDownlineMsg1466")]
  public class BTeamLeaderDownlineMsg1466 : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Holds a pair of required ints and serves as the element type of WingDataInfo.wingRefPropList.
  /// Both tags are always written, so each entry needs at least four bytes of its own: one key byte
  /// and one value byte per field.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WingRefPropInfo")]
  public class WingRefPropInfo : global::ProtoBuf.IExtensible
  {
    
    private int _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    
    private int _value;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int value
    {
      get { return _value; }
      set { _value = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Combines two required tags (wingId, isOpen), four optional scalars that are dropped from the
  /// wire whenever they hold 0, and two repeated lists. The same shape is reused by
  /// SSendWingsListMsg1467 and by the open, level-up and refresh result messages.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"WingDataInfo")]
  public class WingDataInfo : global::ProtoBuf.IExtensible
  {
    
    private int _wingId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"wingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wingId
    {
      get { return _wingId; }
      set { _wingId = value; }
    }
    
    /// <summary>
    /// This is an int rather than a bool, so it carries whatever integer the sender sets. Being
    /// required, it is written even at 0.
    /// </summary>
    private int _isOpen;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isOpen
    {
      get { return _isOpen; }
      set { _isOpen = value; }
    }
    
    /// <summary>
    /// Optional, so a value of 0 is not sent and reads back as 0 on the receiving side.
    /// </summary>
    private int _wingPower = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"wingPower", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int wingPower
    {
      get { return _wingPower; }
      set { _wingPower = value; }
    }
    
    /// <summary>
    /// Optional like wingPower, so a level of 0 and an absent level look the same to a reader.
    /// </summary>
    private int _currLevel = default(int);
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"currLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int currLevel
    {
      get { return _currLevel; }
      set { _currLevel = value; }
    }
    
    /// <summary>
    /// The list is readonly and exposed without a setter, so callers must Add or Clear rather than
    /// assign. protobuf-net appends each decoded element to this existing list, so merging into an
    /// instance that already holds items keeps the old items in front of the new ones.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _propList = new global::System.Collections.Generic.List<int>();
    /// <summary>
    /// Without IsPacked, each element is written as its own tag-5 varint. Three items such as 7, 8
    /// and 9 cost two bytes each, six in total, and an empty list writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, Name=@"propList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> propList
    {
      get { return _propList; }
    }
  
    private readonly global::System.Collections.Generic.List<WingRefPropInfo> _wingRefPropList = new global::System.Collections.Generic.List<WingRefPropInfo>();
    /// <summary>
    /// Each WingRefPropInfo is written as a separate length-prefixed tag-6 sub-message in list
    /// order, and it is read back in the same order.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, Name=@"wingRefPropList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WingRefPropInfo> wingRefPropList
    {
      get { return _wingRefPropList; }
    }
  
    /// <summary>
    /// Optional int. It is left off the wire at 0, like the other optional scalars in this class.
    /// </summary>
    private int _starLevelId = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"starLevelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int starLevelId
    {
      get { return _starLevelId; }
      set { _starLevelId = value; }
    }
    
    /// <summary>
    /// A long, so values beyond the int range fit. It is still a varint, and at 0 it is omitted
    /// entirely.
    /// </summary>
    private long _endTime = default(long);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Carries a list of WingDataInfo records plus two optional ints. An instance with an empty list
  /// and both ints at 0 serializes to nothing at all.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSendWingsListMsg1467")]
  public class SSendWingsListMsg1467 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// The entries are kept exactly as given. Nothing here removes duplicates or orders entries by
    /// wingId, and as with the other repeated members, callers fill this list in place.
    /// </summary>
    private readonly global::System.Collections.Generic.List<WingDataInfo> _wingList = new global::System.Collections.Generic.List<WingDataInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"wingList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<WingDataInfo> wingList
    {
      get { return _wingList; }
    }
  
    /// <summary>
    /// Optional, so a currWingId of 0 is not transmitted and reads back as 0.
    /// </summary>
    private int _currWingId = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"currWingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int currWingId
    {
      get { return _currWingId; }
      set { _currWingId = value; }
    }
    
    private int _wingType = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"wingType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int wingType
    {
      get { return _wingType; }
      set { _wingType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Carries only a required wingId, so even a wingId of 0 produces a two-byte payload: one key
  /// byte and one value byte.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenWingMsg1468")]
  public class COpenWingMsg1468 : global::ProtoBuf.IExtensible
  {
    
    private int _wingId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"wingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wingId
    {
      get { return _wingId; }
      set { _wingId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SOpenWingResultMsg1469")]
  public class SOpenWingResultMsg1469 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Embedded WingDataInfo, written as a length-prefixed sub-message under tag 1. The backing
    /// field starts null, so on a freshly constructed instance the caller must assign an object
    /// before touching its members.
    /// </summary>
    private WingDataInfo _wingInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"wingInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public WingDataInfo wingInfo
    {
      get { return _wingInfo; }
      set { _wingInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUpLevelWingMsg1470")]
  public class CUpLevelWingMsg1470 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Has the same single required wingId layout as COpenWingMsg1468, so the two share one wire
    /// shape and differ only in their class.
    /// </summary>
    private int _wingId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"wingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wingId
    {
      get { return _wingId; }
      set { _wingId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpLevelResultMsg1471")]
  public class SUpLevelResultMsg1471 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Has the same shape as SOpenWingResultMsg1469.wingInfo and likewise starts null until
    /// assigned or filled by deserialization.
    /// </summary>
    private WingDataInfo _wingInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"wingInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public WingDataInfo wingInfo
    {
      get { return _wingInfo; }
      set { _wingInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRefreshWingPropMsg1472")]
  public class CRefreshWingPropMsg1472 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Required, so it is written even when it is 0.
    /// </summary>
    private int _wingId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"wingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wingId
    {
      get { return _wingId; }
      set { _wingId = value; }
    }
    
    /// <summary>
    /// Sent as repeated tag-2 varints in list order, and an empty list leaves the tag out.
    /// SRefreshWingPropResultMsg1473 has its own separate list under the same tag, and nothing in
    /// these classes links the two lists.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _lockList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"lockList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> lockList
    {
      get { return _lockList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRefreshWingPropResultMsg1473")]
  public class SRefreshWingPropResultMsg1473 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Embedded record that starts null, as in the other result messages here. The empty lists
    /// inside a newly assigned WingDataInfo add no bytes.
    /// </summary>
    private WingDataInfo _wingInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"wingInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public WingDataInfo wingInfo
    {
      get { return _wingInfo; }
      set { _wingInfo = value; }
    }
    
    /// <summary>
    /// This list is distinct from CRefreshWingPropMsg1472.lockList, even though it uses the same
    /// tag and encoding. Like the others, it is filled in place because it has no setter.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _lockList = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"lockList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> lockList
    {
      get { return _lockList; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CUseCurrWingMsg1474")]
  public class CUseCurrWingMsg1474 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// The required wingId pairs with an optional wingType, which is omitted at 0.
    /// </summary>
    private int _wingId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"wingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wingId
    {
      get { return _wingId; }
      set { _wingId = value; }
    }
    
    /// <summary>
    /// Optional, so a receiver that sees no tag 2 gets wingType 0 and cannot tell it was never set.
    /// </summary>
    private int _wingType = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wingType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int wingType
    {
      get { return _wingType; }
      set { _wingType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUseCurrWingResultMsg1475")]
  public class SUseCurrWingResultMsg1475 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Mirrors the two fields of CUseCurrWingMsg1474 under the same tags, so an instance of one
    /// encodes to the same bytes as the other with equal values.
    /// </summary>
    private int _wingId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"wingId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int wingId
    {
      get { return _wingId; }
      set { _wingId = value; }
    }
    
    private int _wingType = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wingType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int wingType
    {
      get { return _wingType; }
      set { _wingType = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// An empty request with no fields, so its encoded body is empty unless the extension object
  /// carries unknown data.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestCurrWingListMsg1476")]
  public class CRequestCurrWingListMsg1476 : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"STeamDartInfoResultMsg1477")]
  public class STeamDartInfoResultMsg1477 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// An embedded sub-message under tag 1. The backing field starts null, so it must be assigned
    /// before its members are read on a fresh instance.
    /// </summary>
    private TheDartServiceInfo _theDartServiceInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"theDartServiceInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public TheDartServiceInfo theDartServiceInfo
    {
      get { return _theDartServiceInfo; }
      set { _theDartServiceInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDartTeamIssueMsg1478")]
  public class CDartTeamIssueMsg1478 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Written as a length-prefixed UTF-8 string under tag 1. For example, a five-character ASCII
    /// text takes one key byte, one length byte and five data bytes.
    /// </summary>
    private string _dartIssueInfo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dartIssueInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string dartIssueInfo
    {
      get { return _dartIssueInfo; }
      set { _dartIssueInfo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDungeonGetFirstRewardMsg1479")]
  public class CDungeonGetFirstRewardMsg1479 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Required int under tag 1. CChangeDungeonGardeModelMsg1481 uses the same name and tag, so
    /// both requests share one wire layout.
    /// </summary>
    private int _worldDungeonGradeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"worldDungeonGradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int worldDungeonGradeId
    {
      get { return _worldDungeonGradeId; }
      set { _worldDungeonGradeId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGetDungeonFitsetRewardResultMsg1480")]
  public class SGetDungeonFitsetRewardResultMsg1480 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Unlike SStartExpeditionResultMsg1465.result, this bool is optional with a default of false.
    /// False is therefore never sent, and a missing tag reads back as false.
    /// </summary>
    private bool _result = default(bool);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CChangeDungeonGardeModelMsg1481")]
  public class CChangeDungeonGardeModelMsg1481 : global::ProtoBuf.IExtensible
  {
    
    private int _worldDungeonGradeId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"worldDungeonGradeId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int worldDungeonGradeId
    {
      get { return _worldDungeonGradeId; }
      set { _worldDungeonGradeId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SChangeDungeonGardeModelResultMsg1482")]
  public class SChangeDungeonGardeModelResultMsg1482 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Optional bool with a default of false, as in SGetDungeonFitsetRewardResultMsg1480, so only a
    /// true result adds bytes to the payload.
    /// </summary>
    private bool _result = default(bool);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool result
    {
      get { return _result; }
      set { _result = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Declares no fields and so encodes to an empty payload, as the other empty messages here do.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDungeonRewardRedPointMsg1483")]
  public class SDungeonRewardRedPointMsg1483 : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// An empty request, which encodes to an empty payload.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CDungeonInfoMsg1484")]
  public class CDungeonInfoMsg1484 : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SDungeonInfoResultMsg1485")]
  public class SDungeonInfoResultMsg1485 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// The only required field here, so it is always present even when it is 0.
    /// </summary>
    private int _currModelId;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"currModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currModelId
    {
      get { return _currModelId; }
      set { _currModelId = value; }
    }
    
    /// <summary>
    /// Three independent repeated int lists use tags 2 to 4. Nothing ties their lengths or contents
    /// together, and each may be empty, in which case its tag is absent.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _rewardModelId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(2, Name=@"rewardModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> rewardModelId
    {
      get { return _rewardModelId; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _openModelId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(3, Name=@"openModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> openModelId
    {
      get { return _openModelId; }
    }
  
    private readonly global::System.Collections.Generic.List<int> _ownerRewardModelId = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(4, Name=@"ownerRewardModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> ownerRewardModelId
    {
      get { return _ownerRewardModelId; }
    }
  
    /// <summary>
    /// Optional long that is omitted at 0, so a receiver reads 0 when the sender never set it.
    /// </summary>
    private long _lastChangeModelTime = default(long);
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"lastChangeModelTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long lastChangeModelTime
    {
      get { return _lastChangeModelTime; }
      set { _lastChangeModelTime = value; }
    }
    
    /// <summary>
    /// Optional int, omitted at 0 like the other optional scalars.
    /// </summary>
    private int _needOpendModelId = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"needOpendModelId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int needOpendModelId
    {
      get { return _needOpendModelId; }
      set { _needOpendModelId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Only realState is required, so it is written even at 0. currServerSealLevel and isFirst
  /// disappear from the wire at 0 and false, respectively.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SUpdateServerSealLevelMsg1486")]
  public class SUpdateServerSealLevelMsg1486 : global::ProtoBuf.IExtensible
  {
    
    private int _currServerSealLevel = default(int);
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"currServerSealLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int currServerSealLevel
    {
      get { return _currServerSealLevel; }
      set { _currServerSealLevel = value; }
    }
    
    /// <summary>
    /// Optional bool with a default of false, so only true is transmitted.
    /// </summary>
    private bool _isFirst = default(bool);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isFirst", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool isFirst
    {
      get { return _isFirst; }
      set { _isFirst = value; }
    }
    
    /// <summary>
    /// Declared after the two optional fields but still required, so tag 3 is always present while
    /// tags 1 and 2 may be absent.
    /// </summary>
    private int _realState;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"realState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int realState
    {
      get { return _realState; }
      set { _realState = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Declares no fields and encodes to an empty payload.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SPeakLevelOpenUpdateMsg1487")]
  public class SPeakLevelOpenUpdateMsg1487 : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// An empty request with no fields, so nothing but unknown-field data can appear in its body.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"COpenPeakLevelMsg1488")]
  public class COpenPeakLevelMsg1488 : global::ProtoBuf.IExtensible
  {
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CGetFriendExpeditionListMsg1490")]
  public class CGetFriendExpeditionListMsg1490 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// The binary format carries only tag 1, not the capitalized name, so renaming the property
    /// does not change the encoded bytes.
    /// </summary>
    private int _IndexNo;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"IndexNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int IndexNo
    {
      get { return _IndexNo; }
      set { _IndexNo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
  /// <summary>
  /// Carries the same required IndexNo field as CGetFriendExpeditionListMsg1490, here under tag 2,
  /// beside a list of RoleShowInfo sub-messages under tag 1.
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SGetFriendExpeditionListMsg1491")]
  public class SGetFriendExpeditionListMsg1491 : global::ProtoBuf.IExtensible
  {
    
    /// <summary>
    /// Each RoleShowInfo is written as its own length-prefixed tag-1 entry in list order. An empty
    /// list writes nothing, leaving only the IndexNo tag in the payload.
    /// </summary>
    private readonly global::System.Collections.Generic.List<RoleShowInfo> _info = new global::System.Collections.Generic.List<RoleShowInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<RoleShowInfo> info
    {
      get { return _info; }
    }
  
    /// <summary>
    /// Required even though it follows the repeated list, so tag 2 is always written regardless of
    /// how many entries info holds.
    /// </summary>
    private int _IndexNo;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"IndexNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int IndexNo
    {
      get { return _IndexNo; }
      set { _IndexNo = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
}
