/*
 * Defines protobuf-net contracts for pet and war-sprite messages: three request types with no
 * fields, replies that return lists of records, and request/result pairs that name a warSpriteId.
 * PetWarSpriteInfo nests a list of WarSpriteHoleInfo entries, while the history and bag replies
 * carry flat lists of AllHistoryPetInfo and WarSpriteBagInfo. Most scalar fields are required and
 * so are written even at 0 or false. The only optional ones are soulLevel and
 * AllHistoryPetInfo.level, and those are dropped at 0. Each class keeps unknown fields through
 * IExtensible.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    /// <summary>
    /// Has no declared fields, so a fresh instance serializes to an empty payload; any content it
    /// has on the wire comes only from preserved extension data.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CRequestPetWarSpiritMsg2315")]
    public class CRequestPetWarSpiritMsg2315 : IExtensible
    {
        /// <summary>
        /// Kept so that fields sent under unknown tags are not lost when the message is read and
        /// written again.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Returns one PetWarSpriteInfo for each element of petInfo; the list is get-only, and an empty
    /// list produces an empty payload.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SResponsePetWarSpiritMsg2316")]
    public class SResponsePetWarSpiritMsg2316 : IExtensible
    {
        /// <summary>
        /// Decoded elements are appended to this existing list, so reusing an instance for a second
        /// deserialization keeps the earlier items.
        /// </summary>
        private readonly List<PetWarSpriteInfo> _petInfo = new List<PetWarSpriteInfo>();

        [ProtoMember(1, Name = @"petInfo", DataFormat = DataFormat.Default)]
        public List<PetWarSpriteInfo> petInfo { get { return _petInfo; } }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Record for one pet; petId, power and isInBattle are required, so all three are written every
    /// time, and holeInfo follows under tag 4 as a series of sub-messages.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PetWarSpriteInfo")]
    public class PetWarSpriteInfo : IExtensible
    {
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int petId
        {
            get { return _petId; }
            set { _petId = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int power
        {
            get { return _power; }
            set { _power = value; }
        }

        /// <summary>
        /// Required bool: false is still written as a one-byte varint 0, whereas an optional bool
        /// with a false default would be omitted.
        /// </summary>
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.Default)]
        public bool isInBattle
        {
            get { return _isInBattle; }
            set { _isInBattle = value; }
        }

        /// <summary>
        /// One WarSpriteHoleInfo per element, each length-prefixed under tag 4 and kept in list
        /// order.
        /// </summary>
        private readonly List<WarSpriteHoleInfo> _holeInfo = new List<WarSpriteHoleInfo>();

        [ProtoMember(4, Name = @"holeInfo", DataFormat = DataFormat.Default)]
        public List<WarSpriteHoleInfo> holeInfo
        {
            get { return _holeInfo; }
        }

        private int _petId;
        private int _power;
        private bool _isInBattle;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Slot entry: posId and warSpriteId are always sent, and soulLevel is sent only when it is
    /// non-zero.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WarSpriteHoleInfo")]
    public class WarSpriteHoleInfo : IExtensible
    {
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int posId
        {
            get { return _posId; }
            set { _posId = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int warSpriteId
        {
            get { return _warSpriteId; }
            set { _warSpriteId = value; }
        }

        /// <summary>
        /// With the 0 default, a reader that finds no tag 3 leaves soulLevel at 0, the same value
        /// as an explicitly zero level.
        /// </summary>
        [ProtoMember(3, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int soulLevel
        {
            get { return _soulLevel; }
            set { _soulLevel = value; }
        }

        private int _posId;
        private int _warSpriteId;
        private int _soulLevel;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Another field-less request; like CRequestPetWarSpiritMsg2315 it differs from the other such
    /// requests only in contract name.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CRequestAllHistoryPetWarMsg2317")]
    public class CRequestAllHistoryPetWarMsg2317 : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Wraps the AllHistoryPetInfo list under tag 1, with the same shape as
    /// SResponsePetWarSpiritMsg2316 but a different element type.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SResponseAllHistoryPetWarMsg2318")]
    public class SResponseAllHistoryPetWarMsg2318 : IExtensible
    {
        private readonly List<AllHistoryPetInfo> _petInfo = new List<AllHistoryPetInfo>();

        [ProtoMember(1, Name = @"petInfo", DataFormat = DataFormat.Default)]
        public List<AllHistoryPetInfo> petInfo { get { return _petInfo; } }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One history entry, with five required fields (including three flags) that are always
    /// written, plus an optional level.
    /// </summary>
    [Serializable, ProtoContract(Name = @"AllHistoryPetInfo")]
    public class AllHistoryPetInfo : IExtensible
    {
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int petId
        {
            get { return _petId; }
            set { _petId = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int warSpriteId
        {
            get { return _warSpriteId; }
            set { _warSpriteId = value; }
        }

        /// <summary>
        /// Each of the three required flags costs two bytes on the wire, one for the tag and one
        /// for the 0 or 1 value, even when false.
        /// </summary>
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.Default)]
        public bool isCombine
        {
            get { return _isCombine; }
            set { _isCombine = value; }
        }

        [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.Default)]
        public bool isCombineBack
        {
            get { return _isCombineBack; }
            set { _isCombineBack = value; }
        }

        [ProtoMember(5, IsRequired = true, DataFormat = DataFormat.Default)]
        public bool isGetPet
        {
            get { return _isGetPet; }
            set { _isGetPet = value; }
        }

        /// <summary>
        /// Optional, unlike the other fields here: it is omitted at 0 and reads back as 0 when
        /// absent.
        /// </summary>
        [ProtoMember(6, IsRequired = false, DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        private int _petId;
        private int _warSpriteId;
        private bool _isCombine;
        private bool _isCombineBack;
        private bool _isGetPet;
        private int _level;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Names one war sprite by its required id, which is written even when it is 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCombinePetWarSpriteMsg2319")]
    public class CCombinePetWarSpriteMsg2319 : IExtensible
    {
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int warSpriteId
        {
            get { return _warSpriteId; }
            set { _warSpriteId = value; }
        }

        private int _warSpriteId;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Reports result together with the warSpriteId it refers to; both are required, so a false
    /// result is still transmitted.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SCombinePetWarSpriteResultMsg2320")]
    public class SCombinePetWarSpriteResultMsg2320 : IExtensible
    {
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default)]
        public bool result
        {
            get { return _result; }
            set { _result = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int warSpriteId
        {
            get { return _warSpriteId; }
            set { _warSpriteId = value; }
        }

        private bool _result;
        private int _warSpriteId;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Third field-less request, serializing to an empty payload apart from any extension data.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CRequestPetWarSpriteBagMsg2321")]
    public class CRequestPetWarSpriteBagMsg2321 : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same shape as the other list replies, carrying WarSpriteBagInfo entries under tag 1.
    /// </summary>
    [Serializable, ProtoContract(Name = @"SResponsePetWarSpriteBagMsg2322")]
    public class SResponsePetWarSpriteBagMsg2322 : IExtensible
    {
        private readonly List<WarSpriteBagInfo> _bagInfo = new List<WarSpriteBagInfo>();

        [ProtoMember(1, Name = @"bagInfo", DataFormat = DataFormat.Default)]
        public List<WarSpriteBagInfo> bagInfo { get { return _bagInfo; } }
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Bag entry; all three ints are required, so a petId of 0 is still sent explicitly rather than
    /// left out.
    /// </summary>
    [Serializable, ProtoContract(Name = @"WarSpriteBagInfo")]
    public class WarSpriteBagInfo : IExtensible
    {
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int warSpriteId
        {
            get { return _warSpriteId; }
            set { _warSpriteId = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }

        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int petId
        {
            get { return _petId; }
            set { _petId = value; }
        }

        private int _warSpriteId;
        private int _level;
        private int _petId;

        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Request with four required ints, all written even at 0, so a receiver always gets every
    /// value.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CPetWarSpritePutOnOrOffMsg2323")]
    public class CPetWarSpritePutOnOrOffMsg2323 : IExtensible
    {
        /// <summary>
        /// Negative values in these TwosComplement fields take ten bytes each, while small
        /// non-negative ones take one or two.
        /// </summary>
        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int tyoe
        {
            get { return _tyoe; }
            set { _tyoe = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int petId
        {
            get { return _petId; }
            set { _petId = value; }
        }

        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int warSpriteId
        {
            get { return _warSpriteId; }
            set { _warSpriteId = value; }
        }

        [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.TwosComplement)]
        public int posId
        {
            get { return _posId; }
            set { _posId = value; }
        }

        private int _tyoe;
        private int _petId;
        private int _warSpriteId;
        private int _posId;
        private IExtension extensionObject;

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
