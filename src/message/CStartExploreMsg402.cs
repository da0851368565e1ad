/*
 * Protobuf-net contract with a single required int, itemId, under tag 1, written as a varint even
 * when 0. Any other tags received are preserved in the extension object.
 */
using System;
using ProtoBuf;

namespace message
{
  [ProtoContract(Name = @"CStartExploreMsg402")]
  [Serializable]
  public class CStartExploreMsg402 : IExtensible
  {
    private int _itemId;
    private IExtension extensionObject;

    [ProtoMember(1, IsRequired = true, Name = @"itemId", DataFormat = DataFormat.TwosComplement)]
    public int itemId
    {
      get { return _itemId; }
      set { _itemId = value; }
    }

    IExtension IExtensible.GetExtensionObject(bool createIfMissing)
    {
      return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  }
}
