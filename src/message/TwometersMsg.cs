/*
 * Defines protobuf-net contracts built around two nested value types declared at the end:
 * TwometersInfo, an int tLevel with two EquipItemPropInfo lists, and DoorInfo, three ints.
 * SAdvanceTwometersMsg1671 and STwometersAndDoorInfoMsg1676 each embed one TwometersInfo and a
 * repeated DoorInfo list. The two jewel messages carry IntIntKeyVal lists, and the samsara pair
 * carries int lists and property lists. The classes contain no logic: the serializer creates them
 * with their parameterless constructors, sets scalars and fills the getter-only lists in place.
 * Each class, nested ones included, keeps its own store for fields with unknown tags.
 */
namespace message
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;

    [ProtoContract(Name = "CAdvanceTwometersMsg1670")]
    [Serializable]
    public class CAdvanceTwometersMsg1670: ProtoBuf.IExtensible
    {
        
        /// <summary>
        /// Required with no DefaultValue, so upToLevel is serialized on every message, zero
        /// included, as an unsigned-style varint of the two's-complement value.
        /// </summary>
        private int _upToLevel;
        
        private ProtoBuf.IExtension extensionObject;
        public CAdvanceTwometersMsg1670()
        {
        }

        [ProtoBuf.ProtoMember(1, IsRequired=true, Name="upToLevel", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int upToLevel
        {
            get { return this._upToLevel; }
            set { this._upToLevel = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [ProtoContract(Name = "SAdvanceTwometersMsg1671")]
    [Serializable]
    public class SAdvanceTwometersMsg1671: ProtoBuf.IExtensible
    {
        /// <summary>
        /// Readonly and initialised here, so doors is never null. Decoded DoorInfo entries are
        /// appended in wire order, and an empty list writes nothing for tag 3.
        /// </summary>
        private readonly System.Collections.Generic.List<message.DoorInfo> _doors = new List<message.DoorInfo>();
        
        private int _upToLevel;
        private bool _result;
        /// <summary>
        /// A single nested message, so unlike the lists it has a setter and starts as null. Tag 4
        /// is marked required, so a sender is expected to assign a TwometersInfo before writing,
        /// and a reader fills one in when tag 4 arrives.
        /// </summary>
        private message.TwometersInfo _tInfo = null;
        
        private ProtoBuf.IExtension extensionObject;
        public SAdvanceTwometersMsg1671()
        {
        }

        [ProtoBuf.ProtoMember(1, IsRequired=true, Name="upToLevel", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int upToLevel
        {
            get { return this._upToLevel; }
            set { this._upToLevel = value; }
        }

        /// <summary>
        /// Required bool, written as varint 1 or 0; a false result still appears on the wire.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired=true, Name="result", DataFormat=ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return this._result; }
            set { this._result = value; }
        }

        [ProtoBuf.ProtoMember(3, Name="doors", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.DoorInfo> doors
        {
            get { return this._doors; }
        }

        /// <summary>
        /// The getter returns the stored instance itself, so changing fields through it changes
        /// what this message will serialize.
        /// </summary>
        [ProtoBuf.ProtoMember(4, IsRequired=true, Name="tInfo", DataFormat=ProtoBuf.DataFormat.Default)]
        public message.TwometersInfo tInfo
        {
            get { return this._tInfo; }
            set { this._tInfo = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [ProtoContract(Name = "CSwallowJewelsMsg1672")]
    [Serializable]
    public class CSwallowJewelsMsg1672: ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each IntIntKeyVal goes out as its own length-prefixed entry under tag 1, in list order.
        /// Entries with the same key are sent separately, because a list does not merge them.
        /// </summary>
        private readonly System.Collections.Generic.List<message.IntIntKeyVal> _items = new List<message.IntIntKeyVal>();
        
        private ProtoBuf.IExtension extensionObject;
        public CSwallowJewelsMsg1672()
        {
        }

        [ProtoBuf.ProtoMember(1, Name="items", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.IntIntKeyVal> items
        {
            get { return this._items; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [ProtoContract(Name = "SSwallowJewelsMsg1673")]
    [Serializable]
    public class SSwallowJewelsMsg1673: ProtoBuf.IExtensible
    {
        /// <summary>
        /// items is on tag 1, result on tag 2 and doors on tag 3. The serializer writes by these
        /// tags, so reordering the fields in source does not change the encoding.
        /// </summary>
        private readonly System.Collections.Generic.List<message.IntIntKeyVal> _items = new List<message.IntIntKeyVal>();
        private readonly System.Collections.Generic.List<message.DoorInfo> _doors = new List<message.DoorInfo>();
        private bool _result;
        
        private ProtoBuf.IExtension extensionObject;
        public SSwallowJewelsMsg1673()
        {
        }

        [ProtoBuf.ProtoMember(1, Name="items", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.IntIntKeyVal> items
        {
            get { return this._items; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired=true, Name="result", DataFormat=ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return this._result; }
            set { this._result = value; }
        }

        [ProtoBuf.ProtoMember(3, Name="doors", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.DoorInfo> doors
        {
            get { return this._doors; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [ProtoContract(Name = "CSamsaraTwometersMsg1674")]
    [Serializable]
    public class CSamsaraTwometersMsg1674: ProtoBuf.IExtensible
    {
        /// <summary>
        /// Repeated ints with TwosComplement and no IsPacked, so each element is written as its own
        /// tagged varint rather than as one packed block. A duplicate value is sent twice.
        /// </summary>
        private readonly System.Collections.Generic.List<int> _lockYangProList = new List<int>();
        private readonly System.Collections.Generic.List<int> _lockYinProList = new List<int>();
        
        private ProtoBuf.IExtension extensionObject;
        public CSamsaraTwometersMsg1674()
        {
        }

        [ProtoBuf.ProtoMember(1, Name="lockYangProList", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> lockYangProList
        {
            get { return this._lockYangProList; }
        }

        [ProtoBuf.ProtoMember(2, Name="lockYinProList", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> lockYinProList
        {
            get { return this._lockYinProList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [ProtoContract(Name = "SSamsaraTwometersMsg1675")]
    [Serializable]
    public class SSamsaraTwometersMsg1675: ProtoBuf.IExtensible
    {
        /// <summary>
        /// The two lock lists here are on tags 5 and 6, while CSamsaraTwometersMsg1674 uses tags 1
        /// and 2 for lists of the same names. The two contracts therefore cannot be read as each
        /// other.
        /// </summary>
        private readonly System.Collections.Generic.List<message.EquipItemPropInfo> _yangProList = new List<message.EquipItemPropInfo>();
        private readonly System.Collections.Generic.List<message.EquipItemPropInfo> _yinProList = new List<message.EquipItemPropInfo>();
        private readonly System.Collections.Generic.List<int> _lockYangProList = new List<int>();
        private readonly System.Collections.Generic.List<int> _lockYinProList = new List<int>();
        private bool _result;
        
        private ProtoBuf.IExtension extensionObject;
        public SSamsaraTwometersMsg1675()
        {
        }

        /// <summary>
        /// result is the lowest tag in this class at 2, and no member uses tag 1. Tags 3 and 4 hold
        /// nested EquipItemPropInfo entries, and tags 5 and 6 hold plain ints.
        /// </summary>
        [ProtoBuf.ProtoMember(2, IsRequired=true, Name="result", DataFormat=ProtoBuf.DataFormat.Default)]
        public bool result
        {
            get { return this._result; }
            set { this._result = value; }
        }

        [ProtoBuf.ProtoMember(3, Name="yangProList", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.EquipItemPropInfo> yangProList
        {
            get { return this._yangProList; }
        }

        [ProtoBuf.ProtoMember(4, Name="yinProList", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.EquipItemPropInfo> yinProList
        {
            get { return this._yinProList; }
        }

        [ProtoBuf.ProtoMember(5, Name="lockYangProList", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> lockYangProList
        {
            get { return this._lockYangProList; }
        }

        [ProtoBuf.ProtoMember(6, Name="lockYinProList", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public System.Collections.Generic.List<int> lockYinProList
        {
            get { return this._lockYinProList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    [ProtoContract(Name = "STwometersAndDoorInfoMsg1676")]
    [Serializable]
    public class STwometersAndDoorInfoMsg1676: ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries the same pair of payloads as SAdvanceTwometersMsg1671, but with tInfo on tag 1
        /// and doors on tag 2 instead of 4 and 3. The two layouts differ on the wire.
        /// </summary>
        private readonly System.Collections.Generic.List<message.DoorInfo> _doors = new List<message.DoorInfo>();
        private message.TwometersInfo _tInfo = null;
        
        private ProtoBuf.IExtension extensionObject;
        public STwometersAndDoorInfoMsg1676()
        {
        }

        /// <summary>
        /// Required nested message that is null until assigned. A reader replaces the null with a
        /// decoded instance when tag 1 is present.
        /// </summary>
        [ProtoBuf.ProtoMember(1, IsRequired=true, Name="tInfo", DataFormat=ProtoBuf.DataFormat.Default)]
        public message.TwometersInfo tInfo
        {
            get { return this._tInfo; }
            set { this._tInfo = value; }
        }

        [ProtoBuf.ProtoMember(2, Name="doors", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.DoorInfo> doors
        {
            get { return this._doors; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Embedded in other messages rather than sent alone. Its fields are written inside the
    /// length-prefixed block of whichever member holds it.
    /// </summary>
    [ProtoContract(Name = "TwometersInfo")]
    [Serializable]
    public class TwometersInfo: ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both property lists are owned by this instance and filled in place during
        /// deserialization; assigning a new list is not possible.
        /// </summary>
        private readonly System.Collections.Generic.List<message.EquipItemPropInfo> _yangProList = new List<message.EquipItemPropInfo>();
        private readonly System.Collections.Generic.List<message.EquipItemPropInfo> _yinProList = new List<message.EquipItemPropInfo>();
        
        private int _tLevel;
        
        private ProtoBuf.IExtension extensionObject;
        public TwometersInfo()
        {
        }

        [ProtoBuf.ProtoMember(1, IsRequired=true, Name="tLevel", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int tLevel
        {
            get { return this._tLevel; }
            set { this._tLevel = value; }
        }

        /// <summary>
        /// The lists use tags 3 and 4 while tLevel uses 1, and nothing here uses tag 2. A peer must
        /// not expect yangProList under 2.
        /// </summary>
        [ProtoBuf.ProtoMember(3, Name="yangProList", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.EquipItemPropInfo> yangProList
        {
            get { return this._yangProList; }
        }

        [ProtoBuf.ProtoMember(4, Name="yinProList", DataFormat=ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<message.EquipItemPropInfo> yinProList
        {
            get { return this._yinProList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Every member is required and has no DefaultValue, so each DoorInfo writes dLevel, dExp and
    /// dType on every entry, zero values included.
    /// </summary>
    [ProtoContract(Name = "DoorInfo")]
    [Serializable]
    public class DoorInfo: ProtoBuf.IExtensible
    {
        
        private int _dLevel;
        private int _dExp;
        private int _dType;
        
        private ProtoBuf.IExtension extensionObject;
        public DoorInfo()
        {
        }

        [ProtoBuf.ProtoMember(1, IsRequired=true, Name="dLevel", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int dLevel
        {
            get { return this._dLevel; }
            set { this._dLevel = value; }
        }

        [ProtoBuf.ProtoMember(2, IsRequired=true, Name="dExp", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int dExp
        {
            get { return this._dExp; }
            set { this._dExp = value; }
        }

        [ProtoBuf.ProtoMember(3, IsRequired=true, Name="dType", DataFormat=ProtoBuf.DataFormat.TwosComplement)]
        public int dType
        {
            get { return this._dType; }
            set { this._dType = value; }
        }

        /// <summary>
        /// Each DoorInfo in a list keeps its own extension store, so unknown fields are retained
        /// per entry, not per enclosing message.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
                return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

}
