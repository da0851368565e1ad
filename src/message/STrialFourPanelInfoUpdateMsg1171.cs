/*
 * Protobuf contract of five required integers at fields 1 to 5: getedGold, getedSilver, maxHealth,
 * currHealth and movePoint. Every field is written on each serialization, so a receiver gets
 * explicit zeros rather than missing values.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"STrialFourPanelInfoUpdateMsg1171")]
    public class STrialFourPanelInfoUpdateMsg1171 : IExtensible
    {
        /// <summary>
        /// Values are plain varints: 150 encodes in two bytes, while any negative value, such as
        /// -5, takes ten bytes because TwosComplement does not zigzag-encode.
        /// </summary>
        private int _getedGold;

        [ProtoMember(1, IsRequired = true, Name = @"getedGold", DataFormat = DataFormat.TwosComplement)]
        public int getedGold
        {
            get { return _getedGold; }
            set { _getedGold = value; }
        }

        private int _getedSilver;

        [ProtoMember(2, IsRequired = true, Name = @"getedSilver", DataFormat = DataFormat.TwosComplement)]
        public int getedSilver
        {
            get { return _getedSilver; }
            set { _getedSilver = value; }
        }

        /// <summary>
        /// maxHealth and currHealth are independent fields, and nothing here clamps one to the
        /// other. For example, a currHealth of 120 with a maxHealth of 100 serializes unchanged.
        /// </summary>
        private int _maxHealth;

        [ProtoMember(3, IsRequired = true, Name = @"maxHealth", DataFormat = DataFormat.TwosComplement)]
        public int maxHealth
        {
            get { return _maxHealth; }
            set { _maxHealth = value; }
        }

        private int _currHealth;

        [ProtoMember(4, IsRequired = true, Name = @"currHealth", DataFormat = DataFormat.TwosComplement)]
        public int currHealth
        {
            get { return _currHealth; }
            set { _currHealth = value; }
        }

        private int _movePoint;

        [ProtoMember(5, IsRequired = true, Name = @"movePoint", DataFormat = DataFormat.TwosComplement)]
        public int movePoint
        {
            get { return _movePoint; }
            set { _movePoint = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
