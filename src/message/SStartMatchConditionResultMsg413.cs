/*
 * Protobuf-net contract of three required fields: matchType under tag 1, succ under tag 2 and
 * instanceId under tag 3. All three are written even when 0 or false, so a reader finds every tag
 * present. Unknown tags are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"SStartMatchConditionResultMsg413")]
  [Serializable]
  public class SStartMatchConditionResultMsg413 : IExtensible
  {
    private int _matchType;
    private bool _succ;
    private int _instanceId;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name = @"matchType", DataFormat = DataFormat.TwosComplement)]
    public int matchType
    {
      get { return _matchType; }
      set { _matchType = value; }
    }

    /// <summary>
    /// A bool with DataFormat.Default is encoded as a varint of 0 or 1. Because it is required,
    /// false is still written as tag 2 with value 0.
    /// </summary>
    [ProtoMember(2, IsRequired = true, Name = @"succ", DataFormat = DataFormat.Default)]
    public bool succ
    {
      get { return _succ; }
      set { _succ = value; }
    }

    [ProtoMember(3, IsRequired = true, Name = @"instanceId", DataFormat = DataFormat.TwosComplement)]
    public int instanceId
    {
      get { return _instanceId; }
      set { _instanceId = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
