/*
 * Protobuf record with required integers type and num at fields 1 and 2, plus optional isOpen and
 * ratio at fields 3 and 4, which default to false and 0. It is the element type of the repeated
 * list in SUpdateTrialNumMsg1176.
 */
using System;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"TrialNumInfo")]
    public class TrialNumInfo : IExtensible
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

        private bool _isOpen;

        /// <summary>
        /// isOpen is omitted when false, so a reader that finds no field 3 sees false, and a closed
        /// entry spends no bytes on this field.
        /// </summary>
        [System.ComponentModel.DefaultValue(false)]
        [ProtoMember(3, IsRequired = false, Name = @"isOpen", DataFormat = DataFormat.Default)]
        public bool isOpen
        {
            get { return _isOpen; }
            set { _isOpen = value; }
        }

        private int _ratio = default(int);

        /// <summary>
        /// ratio likewise drops out at 0. A ratio of 50 adds two bytes: the tag and a one-byte
        /// varint.
        /// </summary>
        [System.ComponentModel.DefaultValue(default(int))]
        [ProtoMember(4, IsRequired = false, Name = @"ratio", DataFormat = DataFormat.TwosComplement)]
        public int ratio
        {
            get { return _ratio; }
            set { _ratio = value; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
