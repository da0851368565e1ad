/*
 * Protobuf contract with required integers exp (field 1) and level (field 2). Both are always
 * written as varints, so a zero experience or level is still sent explicitly.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SVIPExpRefreshMsg1181")]
    public class SVIPExpRefreshMsg1181 : IExtensible
    {
        private int _exp;

        [ProtoMember(1, IsRequired = true, Name = @"exp", DataFormat = DataFormat.TwosComplement)]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }

        /// <summary>
        /// level is carried on its own; this class derives no level from exp and does not check
        /// that the two agree.
        /// </summary>
        private int _level;

        [ProtoMember(2, IsRequired = true, Name = @"level", DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
