/*
 * Gathers two repeated lists, captureInfos (tag 1) and serverOpenInfo (tag 5), one required isOpen
 * (tag 4), several optional integers that drop out when 0, and an optional nested myCapture (tag
 * 10). The lists are getter-only and created with the object, so deserialization appends into them
 * instead of replacing them. Reading twice into the same instance therefore accumulates entries.
 * Unknown tags are kept in extensionObject.
 */
namespace message {
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseDragonAllInfoMsg1295")]
  public partial class SResponseDragonAllInfoMsg1295 : global::ProtoBuf.IExtensible {
    public SResponseDragonAllInfoMsg1295() {}
    
    /// <summary>
    /// The list is readonly and never null, so code can iterate over it or call Add without a null
    /// check. An empty list writes no bytes, and each element goes out as its own length-prefixed
    /// entry with key 0x0A.
    /// </summary>
    private readonly global::System.Collections.Generic.List<message.UnionDragonCaptureInfo> _captureInfos = new global::System.Collections.Generic.List<message.UnionDragonCaptureInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"captureInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<message.UnionDragonCaptureInfo> captureInfos {
      get { return _captureInfos; }
    }
      
    /// <summary>
    /// currState is optional. A 0 is not written and an absent tag reads back as 0, so a 0 cannot
    /// be told apart from a value that was not sent.
    /// </summary>
    private int _currState = default(int);
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"currState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int currState {
      get { return _currState; }
      set { _currState = value; }
    }
    /// <summary>
    /// currStateEndTime is a plain int with no unit or epoch stated in this type. Like currState,
    /// it is omitted when 0.
    /// </summary>
    private int _currStateEndTime = default(int);
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"currStateEndTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int currStateEndTime {
      get { return _currStateEndTime; }
      set { _currStateEndTime = value; }
    }
    /// <summary>
    /// isOpen is the only required scalar in this message, so it is present on the wire on every
    /// serialization, even when 0.
    /// </summary>
    private int _isOpen;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int isOpen {
      get { return _isOpen; }
      set { _isOpen = value; }
    }
    /// <summary>
    /// Follows the same rules as captureInfos: never null, appended to on read, and each element
    /// written as a nested entry under key 0x2A.
    /// </summary>
    private readonly global::System.Collections.Generic.List<message.ServerDragonOpenInfo> _serverOpenInfo = new global::System.Collections.Generic.List<message.ServerDragonOpenInfo>();
    [global::ProtoBuf.ProtoMember(5, Name=@"serverOpenInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<message.ServerDragonOpenInfo> serverOpenInfo {
      get { return _serverOpenInfo; }
    }
      
    /// <summary>
    /// signCaptureId and signCaptureType (tags 6 and 7) are separate optionals. Each is omitted on
    /// its own when 0, so a reader may receive one without the other.
    /// </summary>
    private int _signCaptureId = default(int);
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"signCaptureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int signCaptureId {
      get { return _signCaptureId; }
      set { _signCaptureId = value; }
    }
    private int _signCaptureType = default(int);
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"signCaptureType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int signCaptureType {
      get { return _signCaptureType; }
      set { _signCaptureType = value; }
    }
    /// <summary>
    /// selectEnterCaptureId and enterCaptureTime follow the same omit-when-0 rule under tags 8 and
    /// 9.
    /// </summary>
    private int _selectEnterCaptureId = default(int);
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"selectEnterCaptureId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int selectEnterCaptureId {
      get { return _selectEnterCaptureId; }
      set { _selectEnterCaptureId = value; }
    }
    private int _enterCaptureTime = default(int);
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"enterCaptureTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement), global::System.ComponentModel.DefaultValue(default(int))]
    public int enterCaptureTime {
      get { return _enterCaptureTime; }
      set { _enterCaptureTime = value; }
    }
    /// <summary>
    /// myCapture has the same type as the captureInfos elements but is a separate single value. It
    /// stays null unless tag 10 is present, and a null value writes nothing.
    /// </summary>
    private message.UnionDragonCaptureInfo _myCapture = null;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"myCapture", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public message.UnionDragonCaptureInfo myCapture {
      get { return _myCapture; }
      set { _myCapture = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
