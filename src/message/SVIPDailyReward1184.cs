/*
 * Protobuf contract with two optional fields, vipLevel and vipDailyReward, each declared with a
 * default value.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SVIPDailyReward1184")]
    public class SVIPDailyReward1184 : IExtensible
    {
        private int _vipLevel = default(int);

        /// <summary>
        /// With IsRequired false and DefaultValue 0, protobuf-net skips vipLevel when it is 0, and
        /// a reader that finds no field 1 keeps 0. vipDailyReward behaves the same way with false,
        /// so a message with level 0 and false is empty on the wire, and a level of 3 adds two
        /// bytes.
        /// </summary>
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(1, IsRequired = false, Name = @"vipLevel", DataFormat = DataFormat.TwosComplement)]
        public int vipLevel
        {
            get { return _vipLevel; }
            set { _vipLevel = value; }
        }

        private bool _vipDailyReward;

        [System.ComponentModel.DefaultValue(false)]
        [ProtoMember(2, IsRequired = false, Name = @"vipDailyReward", DataFormat = DataFormat.Default)]
        public bool vipDailyReward
        {
            get { return _vipDailyReward; }
            set { _vipDailyReward = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
