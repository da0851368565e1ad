/*
 * Protobuf contract with a required boolean result at field 1 and a required achievementId at
 * field 2. Both are written on every serialization.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SGetAchievementAwardResult1194")]
    public class SGetAchievementAwardResult1194 : IExtensible
    {
        private bool _result;

        [ProtoMember(1, IsRequired = true, Name = @"result", DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        /// <summary>
        /// The id sits at field 2 here, so its tag byte is 0x10 ((2 &lt;&lt; 3) | 0 for a varint)
        /// rather than the 0x08 a field-1 id would use.
        /// </summary>
        private int _achievementId;

        [ProtoMember(2, IsRequired = true, Name = @"achievementId", DataFormat = DataFormat.TwosComplement)]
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
