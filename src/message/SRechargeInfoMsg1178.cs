/*
 * Protobuf contract made of four repeated fields: three integer lists and a list of KeyValuePair
 * entries. Each list is created once and exposed without a setter, so protobuf-net fills the
 * existing instance on read, and callers add items before writing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"SRechargeInfoMsg1178")]
    public class SRechargeInfoMsg1178 : IExtensible
    {
        /// <summary>
        /// No IsPacked is set, so each integer goes out as its own tagged field-1 varint. An empty
        /// list writes nothing, which a reader cannot tell apart from an absent field.
        /// </summary>
        private readonly List<int> _doubleList = new List<int>();

        [ProtoMember(1, Name = @"doubleList", DataFormat = DataFormat.TwosComplement)]
        public List<int> doubleList
        {
            get { return _doubleList; }
        }

        private readonly List<int> _boughtVIPPackage = new List<int>();

        [ProtoMember(2, Name = @"boughtVIPPackage", DataFormat = DataFormat.TwosComplement)]
        public List<int> boughtVIPPackage
        {
            get { return _boughtVIPPackage; }
        }

        private readonly List<int> _addLuckCarList = new List<int>();

        [ProtoMember(3, Name = @"addLuckCarList", DataFormat = DataFormat.TwosComplement)]
        public List<int> addLuckCarList
        {
            get { return _addLuckCarList; }
        }

        /// <summary>
        /// This is the non-generic KeyValuePair, not the framework's generic struct. Its entries
        /// are written and read back in list order under tag 4.
        /// </summary>
        private readonly List<KeyValuePair> _keyValuePair = new List<KeyValuePair>();

        [ProtoMember(4, Name = @"keyValuePair", DataFormat = DataFormat.Default)]
        public List<KeyValuePair> keyValuePair
        {
            get { return _keyValuePair; }
        }

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
