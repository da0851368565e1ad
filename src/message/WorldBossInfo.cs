/*
 * Protobuf record for one world boss entry, with required bossId, hp and maxHp integers and three
 * required name strings. All six fields are written on every serialization. Field numbers follow
 * declaration order from 1 to 6, so maxHp is at 6 even though it pairs with hp at 2.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"WorldBossInfo")]
    public class WorldBossInfo : IExtensible
    {
        private int _bossId;

        [ProtoMember(1, IsRequired = true, Name = @"bossId", DataFormat = DataFormat.TwosComplement)]
        public int bossId
        {
            get { return _bossId; }
            set { _bossId = value; }
        }

        /// <summary>
        /// hp and maxHp are separate fields; nothing here keeps hp at or below maxHp or computes a
        /// ratio between them.
        /// </summary>
        private int _hp;

        [ProtoMember(2, IsRequired = true, Name = @"hp", DataFormat = DataFormat.TwosComplement)]
        public int hp
        {
            get { return _hp; }
            set { _hp = value; }
        }

        /// <summary>
        /// Strings go out as UTF-8 with a length prefix. A four-character ASCII name costs six
        /// bytes: one tag byte, one length byte and four data bytes.
        /// </summary>
        private string _unionName;

        [ProtoMember(3, IsRequired = true, Name = @"unionName", DataFormat = DataFormat.Default)]
        public string unionName
        {
            get { return _unionName; }
            set { _unionName = value; }
        }

        private string _roleName;

        [ProtoMember(4, IsRequired = true, Name = @"roleName", DataFormat = DataFormat.Default)]
        public string roleName
        {
            get { return _roleName; }
            set { _roleName = value; }
        }

        private string _killMonsterRoleName;

        [ProtoMember(5, IsRequired = true, Name = @"killMonsterRoleName", DataFormat = DataFormat.Default)]
        public string killMonsterRoleName
        {
            get { return _killMonsterRoleName; }
            set { _killMonsterRoleName = value; }
        }

        private int _maxHp;

        [ProtoMember(6, IsRequired = true, Name = @"maxHp", DataFormat = DataFormat.TwosComplement)]
        public int maxHp
        {
            get { return _maxHp; }
            set { _maxHp = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
