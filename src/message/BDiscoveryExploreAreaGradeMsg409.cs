/*
 * Protobuf-net contract for a message of two required 32-bit integers, grade under tag 1 and
 * eventId under tag 2. Any field with another tag is kept in the extension object, so it survives
 * a later re-serialize of the same instance.
 */
using System;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"BDiscoveryExploreAreaGradeMsg409")]
  [Serializable]
  public class BDiscoveryExploreAreaGradeMsg409 : IExtensible
  {
    private int _grade;
    private int _eventId;
    private IExtension extensionObject;

    /// <summary>
    /// IsRequired makes the serializer write this field even when it is 0, so a reader always finds
    /// tag 1 on the wire.
    /// </summary>
    [ProtoMember(1, IsRequired = true, Name = @"grade", DataFormat = DataFormat.TwosComplement)]
    public int grade
    {
      get { return _grade; }
      set { _grade = value; }
    }

    [ProtoMember(2, IsRequired = true, Name = @"eventId", DataFormat = DataFormat.TwosComplement)]
    public int eventId
    {
      get { return _eventId; }
      set { _eventId = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
