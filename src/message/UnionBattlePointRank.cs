/*
 * Describes one row of the point-rank list. An int id and a string name are always written, and
 * twelve optional fields in tags 3 to 14 are dropped whenever they hold their default. The
 * counters default to 0, so a row with only the id and name set encodes to just those two fields,
 * and the reader fills the rest with 0 and the server name with "". The tag numbers, not the order
 * of the private fields, set the wire layout.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="UnionBattlePointRank")]
    public class UnionBattlePointRank : IExtensible
    {
        private int _unionId;
        /// <summary>
        /// Null until set or decoded, unlike _serverName, which starts as "" so that an unset
        /// server name is left out.
        /// </summary>
        private string _unionName;
        private int _battlePoint;
        private int _unionLevel;
        private int _rank;
        private int _ladderLevel;
        private int _weekChampionNum;
        private int _weekSecondNum;
        private int _winNum;
        private int _flatNum;
        private int _failNum;
        private int _weekFourNum;
        private int _weekEightNum;
        private IExtension extensionObject;
        /// <summary>
        /// Set to "" so the DefaultValue rule holds from construction: writing a new instance skips
        /// field 7.
        /// </summary>
        private string _serverName = "";
        
        /// <summary>
        /// Required: always written, as 08 followed by the id as a varint.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="unionId", DataFormat=DataFormat.TwosComplement)]
        public int unionId
        {
            get
            {
                return this._unionId;
            }
            set
            {
                this._unionId = value;
            }
        }
        
        [ProtoMember(2, IsRequired=true, Name="unionName", DataFormat=DataFormat.Default)]
        public string unionName
        {
            get
            {
                return this._unionName;
            }
            set
            {
                this._unionName = value;
            }
        }
        
        /// <summary>
        /// A 0 is left out; 1000 is written as 18 E8 07.
        /// </summary>
        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="battlePoint", DataFormat=DataFormat.TwosComplement)]
        public int battlePoint
        {
            get
            {
                return this._battlePoint;
            }
            set
            {
                this._battlePoint = value;
            }
        }
        
        [DefaultValue(0), ProtoMember(4, IsRequired=false, Name="unionLevel", DataFormat=DataFormat.TwosComplement)]
        public int unionLevel
        {
            get
            {
                return this._unionLevel;
            }
            set
            {
                this._unionLevel = value;
            }
        }
        
        /// <summary>
        /// Optional like the other counters, so a rank of 0 and a missing rank both read as 0; rank
        /// 1 is written as 28 01.
        /// </summary>
        [DefaultValue(0), ProtoMember(5, IsRequired=false, Name="rank", DataFormat=DataFormat.TwosComplement)]
        public int rank
        {
            get
            {
                return this._rank;
            }
            set
            {
                this._rank = value;
            }
        }
        
        [ProtoMember(6, IsRequired=false, Name="ladderLevel", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int ladderLevel
        {
            get
            {
                return this._ladderLevel;
            }
            set
            {
                this._ladderLevel = value;
            }
        }
        
        /// <summary>
        /// String field 7 is written as key 3A, a length and the UTF-8 bytes, and only when the
        /// value is not "".
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="serverName", DataFormat=DataFormat.Default), DefaultValue("")]
        public string serverName
        {
            get
            {
                return this._serverName;
            }
            set
            {
                this._serverName = value;
            }
        }
        
        [DefaultValue(0), ProtoMember(8, IsRequired=false, Name="weekChampionNum", DataFormat=DataFormat.TwosComplement)]
        public int weekChampionNum
        {
            get
            {
                return this._weekChampionNum;
            }
            set
            {
                this._weekChampionNum = value;
            }
        }
        
        [DefaultValue(0), ProtoMember(9, IsRequired=false, Name="weekSecondNum", DataFormat=DataFormat.TwosComplement)]
        public int weekSecondNum
        {
            get
            {
                return this._weekSecondNum;
            }
            set
            {
                this._weekSecondNum = value;
            }
        }
        
        /// <summary>
        /// Tags 10 to 14 still fit in a one-byte key; field 10 holding 2 is written as 50 02.
        /// </summary>
        [DefaultValue(0), ProtoMember(10, IsRequired=false, Name="winNum", DataFormat=DataFormat.TwosComplement)]
        public int winNum
        {
            get
            {
                return this._winNum;
            }
            set
            {
                this._winNum = value;
            }
        }
        
        [DefaultValue(0), ProtoMember(11, IsRequired=false, Name="flatNum", DataFormat=DataFormat.TwosComplement)]
        public int flatNum
        {
            get
            {
                return this._flatNum;
            }
            set
            {
                this._flatNum = value;
            }
        }
        
        [DefaultValue(0), ProtoMember(12, IsRequired=false, Name="failNum", DataFormat=DataFormat.TwosComplement)]
        public int failNum
        {
            get
            {
                return this._failNum;
            }
            set
            {
                this._failNum = value;
            }
        }
        
        [DefaultValue(0), ProtoMember(13, IsRequired=false, Name="weekFourNum", DataFormat=DataFormat.TwosComplement)]
        public int weekFourNum
        {
            get
            {
                return this._weekFourNum;
            }
            set
            {
                this._weekFourNum = value;
            }
        }
        
        /// <summary>
        /// Tag 14 keeps a one-byte key, 70 for a varint; tags from 16 up would take two bytes.
        /// </summary>
        [ProtoMember(14, IsRequired=false, Name="weekEightNum", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int weekEightNum
        {
            get
            {
                return this._weekEightNum;
            }
            set
            {
                this._weekEightNum = value;
            }
        }
        
        /// <summary>
        /// Unknown fields met during a read, such as any tag outside 1 to 14, are kept in the
        /// lazily created store and written back out with the rest.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
