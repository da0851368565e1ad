/*
 * Protobuf-net contract with two required ints, matchType and instanceId under tags 1 and 2, plus
 * two optional ints, diffficult and isEnterInstance under tags 3 and 4. Optional fields equal to 0
 * are not written, and unknown tags go to the extension object.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"CStartMatchInstanceMsg412")]
  [Serializable]
  public class CStartMatchInstanceMsg412 : IExtensible
  {
    private int _matchType;
    private int _instanceId;
    private int _diffficult;
    private int _isEnterInstance;
    private IExtension extensionObject;

    /// <summary>
    /// TwosComplement encodes this as a plain varint, so a negative value such as -1 takes ten
    /// bytes on the wire, while small positives take one or two.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"matchType", DataFormat = DataFormat.TwosComplement)]
    public int matchType
    {
      get { return _matchType; }
      set { _matchType = value; }
    }

    [ProtoMember(2, IsRequired = true, Name = @"instanceId", DataFormat = DataFormat.TwosComplement)]
    public int instanceId
    {
      get { return _instanceId; }
      set { _instanceId = value; }
    }

    /// <summary>
    /// Optional with default 0, so 0 is omitted from the wire and a reader with no tag 3 leaves it
    /// at 0.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(3, IsRequired = false, Name = @"diffficult", DataFormat = DataFormat.TwosComplement)]
    public int diffficult
    {
      get { return _diffficult; }
      set { _diffficult = value; }
    }

    /// <summary>
    /// Also omitted when 0. A receiver sees an absent tag 4 and an explicit 0 as the same value.
    /// </summary>
    [DefaultValue(default(int))]
    [ProtoMember(4, IsRequired = false, Name = @"isEnterInstance", DataFormat = DataFormat.TwosComplement)]
    public int isEnterInstance
    {
      get { return _isEnterInstance; }
      set { _isEnterInstance = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
