/*
 * Protobuf contract with required integers type (field 1) and num (field 2), followed by a
 * repeated member list at field 3. Both integers are always written. The list adds one entry per
 * element and nothing when it is empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"STrialEnterMsg1173")]
    public class STrialEnterMsg1173 : IExtensible
    {
        private int _type;

        [ProtoMember(1, IsRequired = true, Name = @"type", DataFormat = DataFormat.TwosComplement)]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _num;

        [ProtoMember(2, IsRequired = true, Name = @"num", DataFormat = DataFormat.TwosComplement)]
        public int num
        {
            get { return _num; }
            set { _num = value; }
        }

        /// <summary>
        /// The list has no setter, so protobuf-net appends into this instance. Merging a second
        /// message into an existing object adds its members to those already present rather than
        /// replacing them.
        /// </summary>
        private readonly List<MatchResultMemberInfo> _member = new List<MatchResultMemberInfo>();

        [ProtoMember(3, Name = @"member", DataFormat = DataFormat.Default)]
        public List<MatchResultMemberInfo> member
        {
            get { return _member; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
