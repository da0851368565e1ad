/*
 * Defines protobuf-net contracts for a family of paired messages that are keyed by emboitementType
 * and emboitementId, plus the nested records those messages carry. Emboitement is the shared
 * record. The listing replies hold lists of it: SResponseEmboitementItems2302 directly, and
 * SAllEmboitements2308 through AllEmboitements. The single-record replies 2306, 2310 and 2312 each
 * hold one. Every Emboitement holds a list of EmboitementItem, and SEmboitementItem2304 carries
 * one EmboitementItem on its own. Each class implements IExtensible so that fields with unknown
 * tags are kept instead of dropped, and apart from that every behaviour comes from the attributes
 * the serializer reads.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    /// <summary>
    /// Carries only emboitementType, and because the field is required it is written even when the
    /// value is 0, unlike the optional ints in Emboitement, which are dropped at 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CRequestEmboitementItems2301")]
    public class CRequestEmboitementItems2301 : IExtensible
    {
        /// <summary>
        /// TwosComplement is the plain varint encoding: small non-negative values take one or two
        /// bytes, but any negative value takes ten bytes on the wire.
        /// </summary>
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int emboitementType
        {
            get { return _emboitementType; }
            set { _emboitementType = value; }
        }

        private int _emboitementType;
        /// <summary>
        /// Holds fields whose tag numbers this class does not declare, so they survive a
        /// read-modify-write round trip; it stays null until the serializer or a caller asks for it
        /// with createIfMissing set.
        /// </summary>
        private IExtension extensionObject;

        /// <summary>
        /// Explicit interface implementation, so this member is reachable only through an
        /// IExtensible reference; Extensible.GetExtensionObject creates the store on first use when
        /// createIfMissing is true and otherwise may return null.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Pairs the requested emboitementType with the Emboitement records for it; an empty list
    /// writes no bytes for tag 2, so an empty reply contains only the type.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SResponseEmboitementItems2302")]
    public class SResponseEmboitementItems2302 : IExtensible
    {
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int emboitementType
        {
            get { return _emboitementType; }
            set { _emboitementType = value; }
        }
        
        /// <summary>
        /// The list is created once and exposed without a setter, and the serializer adds decoded
        /// elements to this same instance, so deserializing into an object that already has items
        /// appends rather than replaces.
        /// </summary>
        private readonly List<Emboitement> _emboitements = new List<Emboitement>();

        /// <summary>
        /// Each element is written as its own length-prefixed sub-message under tag 2, in list
        /// order, and is read back in that order.
        /// </summary>
        [ProtoMember(2, Name = @"emboitements", DataFormat = DataFormat.Default)]
        public List<Emboitement> emboitements
        {
            get { return _emboitements; }
        }

        private int _emboitementType;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Describes one record; every scalar here is optional with a default of 0 or false, so the
    /// serializer omits any field whose value equals that default, and a reader cannot tell a
    /// stored 0 from an absent field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Emboitement")]
    public class Emboitement : IExtensible
    {
        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int emboitemId
        {
            get { return _emboitemId; }
            set { _emboitemId = value; }
        }

        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int emboitementLevel
        {
            get { return _emboitementLevel; }
            set { _emboitementLevel = value; }
        }
        
        /// <summary>
        /// Nested EmboitementItem entries go under tag 3; like the other list properties this one
        /// has no setter, so callers add to or clear the existing list instead of assigning a new
        /// one.
        /// </summary>
        private readonly List<EmboitementItem> _Item = new List<EmboitementItem>();

        [ProtoMember(3, Name = @"Item", DataFormat = DataFormat.Default)]
        public List<EmboitementItem> Item
        { get { return _Item; } }

        /// <summary>
        /// Tag 4 repeats the type that enclosing messages also hold, which lets a record sent alone
        /// in a single-record reply still carry its type.
        /// </summary>
        [ProtoMember(4, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int emboitementType
        {
            get { return _emboitementType; }
            set { _emboitementType = value; }
        }

        [ProtoMember(5, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int emboitementExp
        {
            get { return _emboitementExp; }
            set { _emboitementExp = value; }
        }

        [ProtoMember(6, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int currentPropertySchedule
        {
            get { return _currentPropertySchedule; }
            set { _currentPropertySchedule = value; }
        }

        /// <summary>
        /// Bools use DataFormat.Default, a one-byte varint of 0 or 1; with the false default, only
        /// true values are written.
        /// </summary>
        [ProtoMember(7, IsRequired = false, DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool isRecast
        {
            get { return _isRecast; }
            set { _isRecast = value; }
        }

        /// <summary>
        /// These backing fields hold state only; the tag numbers on the properties, not the order
        /// of these declarations, decide the wire layout.
        /// </summary>
        private int _emboitemId;
        private int _emboitementLevel;
        private int _emboitementType;
        private int _emboitementExp;
        private int _currentPropertySchedule;
        private bool _isRecast;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Smallest record, holding an id and an unlock flag, both dropped from the output at 0 or
    /// false, so a locked item with id 0 serializes to an empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"EmboitementItem")]
    public class EmboitementItem : IExtensible
    {
        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int emboitementItemId
        {
            get { return _emboitementItemId; }
            set { _emboitementItemId = value; }
        }

        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool isUnlock
        {
            get { return _isUnlock; }
            set { _isUnlock = value; }
        }

        private int _emboitementItemId;
        private bool _isUnlock;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Carries one EmboitementItem plus the type and two ids; all four fields are optional, so any
    /// of them may be absent and read back as null or 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SEmboitementItem2304")]
    public class SEmboitementItem2304 : IExtensible
    {
        /// <summary>
        /// The sub-message has a null default: a null item is skipped, and a reader that finds no
        /// tag 1 leaves the property null, so callers need to check it before use.
        /// </summary>
        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public EmboitementItem item
        {
            get { return _item; }
            set { _item = value; }
        }

        [ProtoMember(2, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int emboitementType
        {
            get { return _emboitementType; }
            set { _emboitementType = value; }
        }

        [ProtoMember(3, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int emboitementItemId
        {
            get { return _emboitementItemId; }
            set { _emboitementItemId = value; }
        }

        [ProtoMember(4, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int emboitementId
        {
            get { return _emboitementId; }
            set { _emboitementId = value; }
        }

        private EmboitementItem _item;
        private int _emboitementType;
        private int _emboitementItemId;
        private int _emboitementId;
        private IExtension extensionObject;
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Both fields are required, so type and id are always sent, including when either is 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CEmboitementUpLevel2305")]
    public class CEmboitementUpLevel2305 : IExtensible
    {
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int emboitementType
        {
            get { return _emboitementType; }
            set { _emboitementType = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int emboitementId
        {
            get { return _emboitementId; }
            set { _emboitementId = value; }
        }

        private int _emboitementType;
        private int _emboitementId;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds a single Emboitement under tag 1, written as a length-prefixed sub-message and omitted
    /// when null.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SEmboitementUpLevel2306")]
    public class SEmboitementUpLevel2306 : IExtensible
    {
        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public Emboitement emboitement
        {
            get { return _emboitement; }
            set { _emboitement = value; }
        }

        private Emboitement _emboitement;
        private IExtension extensionObject;
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Wraps a list of AllEmboitements groups, each pairing one type with its records, so records
    /// for several types travel in one message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SAllEmboitements2308")]
    public class SAllEmboitements2308 : IExtensible
    {
        private readonly List<AllEmboitements> _allEmboitements = new List<AllEmboitements>();

        [ProtoMember(1, Name = @"allEmboitements", DataFormat = DataFormat.Default)]
        public List<AllEmboitements> allEmboitements { get { return _allEmboitements; } }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same shape as SResponseEmboitementItems2302, except that emboitementType is optional here,
    /// so a group of type 0 is sent without tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"AllEmboitements")]
    public class AllEmboitements : IExtensible
    {
        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int emboitementType
        {
            get { return _emboitementType; }
            set { _emboitementType = value; }
        }

        private IExtension extensionObject;

        private readonly List<Emboitement> _emboitements = new List<Emboitement>();

        [ProtoMember(2, Name = @"emboitements", DataFormat = DataFormat.Default)]
        public List<Emboitement> emboitements
        {
            get { return _emboitements; }
        }

        private int _emboitementType;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Names a record by type and id, both required, and lists item identifiers under tag 3 as
    /// strings.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CEmboitementDevour2309")]
    public class CEmboitementDevour2309 : IExtensible
    {
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int emboitementType
        {
            get { return _emboitementType; }
            set { _emboitementType = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int emboitementId
        {
            get { return _emboitementId; }
            set { _emboitementId = value; }
        }

        private IExtension extensionObject;
        
        /// <summary>
        /// Each string is written as a separate length-prefixed UTF-8 field under tag 3, and an
        /// empty list writes nothing for that tag.
        /// </summary>
        private readonly List<string> _itemId = new List<string>();

        [ProtoMember(3, Name = @"itemId", DataFormat = DataFormat.Default)]
        public List<string> itemId
        { get { return _itemId; } }


        private int _emboitementType;
        private int _emboitementId;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reply shaped like SEmboitementUpLevel2306: one optional Emboitement, which reads back as
    /// null when the sender left it out.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SEmboitementDevour2310")]
    public class SEmboitementDevour2310 : IExtensible
    {
        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public Emboitement emboitement
        {
            get { return _emboitement; }
            set { _emboitement = value; }
        }

        private Emboitement _emboitement;
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Request with the same required type and id as CEmboitementUpLevel2305; the two differ only
    /// in contract name.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CActivateEmboitementProperty2311")]
    public class CActivateEmboitementProperty2311 : IExtensible
    {
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int emboitementType
        {
            get { return _emboitementType; }
            set { _emboitementType = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int emboitementId
        {
            get { return _emboitementId; }
            set { _emboitementId = value; }
        }

        private int _emboitementType;
        private int _emboitementId;
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reply with one optional Emboitement, identical in layout to 2306 and 2310, so the same null
    /// check on the record applies.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SActivateEmboitementProperty2312")]
    public class SActivateEmboitementProperty2312 : IExtensible
    {
        [ProtoMember(1, IsRequired = false, DataFormat = DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public Emboitement emboitement
        {
            get { return _emboitement; }
            set { _emboitement = value; }
        }

        private Emboitement _emboitement;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
