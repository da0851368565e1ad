/*
 * Protobuf contract with one required achievementId at field 1, written as a plain varint. Small
 * positive ids take one or two bytes, while a negative id costs ten because TwosComplement does
 * not zigzag-encode.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"CGetAchievementAwardMsg1193")]
    public class CGetAchievementAwardMsg1193 : IExtensible
    {
        private int _achievementId;

        [ProtoMember(1, IsRequired = true, Name = @"achievementId", DataFormat = DataFormat.TwosComplement)]
        public int achievementId
        {
            get { return _achievementId; }
            set { _achievementId = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
