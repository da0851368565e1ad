/*
 * Carries three required fields for one activity: activityId, remainSec and isOpen. All three are
 * written on every serialization. A zero remainSec or a false isOpen therefore still reaches the
 * reader, unlike the optional fields with defaults in the other messages.
 */
namespace message
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SActivitySysTimeNoticeMsg2810")]
  public class SActivitySysTimeNoticeMsg2810 : global::ProtoBuf.IExtensible
  {
    private int _activityId;
    private int _remainSec;
    private bool _isOpen;
    private global::ProtoBuf.IExtension extensionObject;
    
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"activityId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int activityId
    {
      get { return _activityId; }
      set { _activityId = value; }
    }
    /// <summary>
    /// remainSec is a signed int with plain varint encoding, so a negative value would cost ten
    /// bytes. The code sets no range on it.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"remainSec", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int remainSec
    {
      get { return _remainSec; }
      set { _remainSec = value; }
    }
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public bool isOpen
    {
      get { return _isOpen; }
      set { _isOpen = value; }
    }
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
  }
  
}
