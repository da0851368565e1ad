/*
 * A protobuf-net contract gathering ten fields: two repeated lists of SmashEggInfo (fields 1 and
 * 3), a repeated string list (8), a repeated int list (10) and six required scalars, three ints,
 * two longs and a bool. Every list is readonly and preallocated and is filled by appending, so it
 * is never null and keeps wire order; every scalar is written even when zero or false.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SSmashEggAllInfoMsg20009")]
  public partial class SSmashEggAllInfoMsg20009 : global::ProtoBuf.IExtensible
  {
    public SSmashEggAllInfoMsg20009() {}
    
    /// <summary>
    /// Shares the SmashEggInfo type with eggList but is a separate wire field, so entries sent
    /// under field 1 never land in eggList.
    /// </summary>
    private readonly global::System.Collections.Generic.List<SmashEggInfo> _betterEggList = new global::System.Collections.Generic.List<SmashEggInfo>();
    [global::ProtoBuf.ProtoMember(1, Name=@"betterEggList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SmashEggInfo> betterEggList
    {
      get { return _betterEggList; }
    }
  
    private int _currPointCount;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"currPointCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int currPointCount
    {
      get { return _currPointCount; }
      set { _currPointCount = value; }
    }
    private readonly global::System.Collections.Generic.List<SmashEggInfo> _eggList = new global::System.Collections.Generic.List<SmashEggInfo>();
    [global::ProtoBuf.ProtoMember(3, Name=@"eggList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SmashEggInfo> eggList
    {
      get { return _eggList; }
    }
  
    /// <summary>
    /// A long, so values beyond the 32-bit range fit; as a TwosComplement varint it takes up to ten
    /// bytes.
    /// </summary>
    private long _endTime;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long endTime
    {
      get { return _endTime; }
      set { _endTime = value; }
    }
    private int _freeCurrHammerNum;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"freeCurrHammerNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int freeCurrHammerNum
    {
      get { return _freeCurrHammerNum; }
      set { _freeCurrHammerNum = value; }
    }
    /// <summary>
    /// Stored independently of freeCurrHammerNum; no relation between the two is checked here.
    /// </summary>
    private int _freeMaxHammerNum;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"freeMaxHammerNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int freeMaxHammerNum
    {
      get { return _freeMaxHammerNum; }
      set { _freeMaxHammerNum = value; }
    }
    /// <summary>
    /// A bool written as varint 0 or 1 even when false.
    /// </summary>
    private bool _isOpenCrazyMode;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"isOpenCrazyMode", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isOpenCrazyMode
    {
      get { return _isOpenCrazyMode; }
      set { _isOpenCrazyMode = value; }
    }
    /// <summary>
    /// Repeated strings, one wire entry per element; an empty string element is still written as
    /// its own entry.
    /// </summary>
    private readonly global::System.Collections.Generic.List<string> _logList = new global::System.Collections.Generic.List<string>();
    [global::ProtoBuf.ProtoMember(8, Name=@"logList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<string> logList
    {
      get { return _logList; }
    }
  
    /// <summary>
    /// Same 64-bit varint encoding as endTime.
    /// </summary>
    private long _nextFreeHammerTime;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"nextFreeHammerTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public long nextFreeHammerTime
    {
      get { return _nextFreeHammerTime; }
      set { _nextFreeHammerTime = value; }
    }
    /// <summary>
    /// Repeated ints written unpacked, one tag per value, since IsPacked is not set; duplicates are
    /// kept.
    /// </summary>
    private readonly global::System.Collections.Generic.List<int> _rewardReceived = new global::System.Collections.Generic.List<int>();
    [global::ProtoBuf.ProtoMember(10, Name=@"rewardReceived", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public global::System.Collections.Generic.List<int> rewardReceived
    {
      get { return _rewardReceived; }
    }
  
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
