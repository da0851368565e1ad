/*
 * Protobuf-net contract for one entry of the point lists in BGetExploreAreaResultMsg405 and
 * BSelectExploreAreaResultMsg407. Tags 1 to 3 are required ints that are written even when 0. Tags
 * 4 to 6 are optional: a zero int or a null curPos is left off the wire, and a reader then keeps
 * the default. Unknown tags are kept in the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"ExplorePointInfo")]
  [Serializable]
  public class ExplorePointInfo : IExtensible
  {
    private int _eventOrganId;
    private int _eventId;
    private int _showState;
    private int _eventQuility;
    private Vector2Msg _curPos;
    private int _organNameId;
    private IExtension extensionObject;

    /// <summary>
    /// Required, so every serialized entry carries tag 1, even with value 0.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"eventOrganId", DataFormat = DataFormat.TwosComplement)]
    public int eventOrganId
    {
      get { return _eventOrganId; }
      set { _eventOrganId = value; }
    }

    [ProtoMember(2, IsRequired = true, Name = @"eventId", DataFormat = DataFormat.TwosComplement)]
    public int eventId
    {
      get { return _eventId; }
      set { _eventId = value; }
    }

    [ProtoMember(3, IsRequired = true, Name = @"showState", DataFormat = DataFormat.TwosComplement)]
    public int showState
    {
      get { return _showState; }
      set { _showState = value; }
    }

    /// <summary>
    /// Optional with default 0. An eventQuility of 0 is not written, and an entry without tag 4
    /// reads back as 0.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(4, IsRequired = false, Name = @"eventQuility", DataFormat = DataFormat.TwosComplement)]
    public int eventQuility
    {
      get { return _eventQuility; }
      set { _eventQuility = value; }
    }

    /// <summary>
    /// Nested message with default null. When null, tag 5 is skipped; when set, it is written as a
    /// length-delimited submessage. Callers must null-check after reading, because the field stays
    /// null when tag 5 is absent.
    /// </summary>
    [DefaultValue(null)]
    [ProtoMember(5, IsRequired = false, Name = @"curPos", DataFormat = DataFormat.Default)]
    public Vector2Msg curPos
    {
      get { return _curPos; }
      set { _curPos = value; }
    }

    [DefaultValue(default(int))]
    [ProtoMember(6, IsRequired = false, Name = @"organNameId", DataFormat = DataFormat.TwosComplement)]
    public int organNameId
    {
      get { return _organNameId; }
      set { _organNameId = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
