/*
 * Describes one rank reward entry as a protobuf-net message. It has required integers id, rank and
 * rankParam, several optional display strings, and a repeated list of nested ActivityRankLibData
 * messages. Strings still holding "" are left off the wire, and absent ones read back as "" from
 * their initialisers. libData is filled by appending each decoded sub-message, so the received
 * order is the order kept. Fields not declared here are preserved through extensionObject.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"ActivityRankRewardData")]
  public partial class ActivityRankRewardData : global::ProtoBuf.IExtensible
  {
    public ActivityRankRewardData() {}
    
    private string _detailText = "";
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"detailText", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string detailText
    {
      get { return _detailText; }
      set { _detailText = value; }
    }
    private int _id;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _interfaceText = "";
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"interfaceText", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string interfaceText
    {
      get { return _interfaceText; }
      set { _interfaceText = value; }
    }
    private string _itemid = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"itemid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string itemid
    {
      get { return _itemid; }
      set { _itemid = value; }
    }
    /// <summary>
    /// Each element is written as its own length-delimited field 5 holding a full
    /// ActivityRankLibData. The list itself is never replaced, so clear it before deserializing
    /// into a reused instance, or the earlier entries remain alongside the new ones.
    /// </summary>
    private readonly global::System.Collections.Generic.List<ActivityRankLibData> _libData = new global::System.Collections.Generic.List<ActivityRankLibData>();
    [global::ProtoBuf.ProtoMember(5, Name=@"libData", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<ActivityRankLibData> libData
    {
      get { return _libData; }
    }
  
    private string _link = "";
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"link", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string link
    {
      get { return _link; }
      set { _link = value; }
    }
    private string _linkName = "";
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"linkName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string linkName
    {
      get { return _linkName; }
      set { _linkName = value; }
    }
    /// <summary>
    /// rank and rankParam are required, so both are written even when 0. They are independent
    /// fields 8 and 9, and nothing here relates one to the other.
    /// </summary>
    private int _rank;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rank
    {
      get { return _rank; }
      set { _rank = value; }
    }
    private int _rankParam;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"rankParam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int rankParam
    {
      get { return _rankParam; }
      set { _rankParam = value; }
    }
    /// <summary>
    /// This reward is unrelated on the wire to ActivityRankLibData.reward: it is field 10 of this
    /// message, while that one is field 3 of the nested message.
    /// </summary>
    private string _reward = "";
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string reward
    {
      get { return _reward; }
      set { _reward = value; }
    }
    private string _windowText = "";
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"windowText", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string windowText
    {
      get { return _windowText; }
      set { _windowText = value; }
    }
    /// <summary>
    /// Holds unrecognised fields lazily. GetExtensionObject creates the holder only when
    /// createIfMissing is true. The explicit interface implementation keeps this member off the
    /// class's public surface.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
