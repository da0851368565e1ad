/*
 * Protobuf-net contract holding one required int, organSpriteId, under tag 1. Because it is
 * required it is written even when 0. Fields with unknown tags are kept in the extension object
 * for round-tripping.
 */
using System;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"CSelectExplreAreaMsg406")]
  [Serializable]
  public class CSelectExplreAreaMsg406 : IExtensible
  {
    private int _organSpriteId;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name = @"organSpriteId", DataFormat = DataFormat.TwosComplement)]
    public int organSpriteId
    {
      get { return _organSpriteId; }
      set { _organSpriteId = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
