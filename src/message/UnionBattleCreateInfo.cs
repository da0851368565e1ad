/*
 * Describes one entry of the create-result list. Four required fields, the left and right union
 * ids and names, are always written. Six optional fields in tags 5 to 10 are left off the wire
 * whenever they equal their DefaultValue, and a reader that finds them absent keeps the initial
 * values. Strings go out as length-prefixed UTF-8 and ints as plain varints, and the tag numbers,
 * not the order of the private fields, set the layout.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.ComponentModel;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="UnionBattleCreateInfo")]
    public class UnionBattleCreateInfo : IExtensible
    {
        private int _leftUnionId;
        /// <summary>
        /// Has no initializer, so it is null until set or read, unlike the server-name strings,
        /// which start as "".
        /// </summary>
        private string _leftUnionName;
        private int _rightUnionId;
        private string _rightUnionName;
        private bool _isWin;
        private int _battleTime;
        private int _battleResult;
        private int _matchType;
        private IExtension extensionObject;
        /// <summary>
        /// Starts as "" to match DefaultValue(""), so an unset name is left out on write and an
        /// absent field 8 reads back as "".
        /// </summary>
        private string _leftServerName = "";
        private string _rightServerName = "";
        
        /// <summary>
        /// Required; written even when 0, as 08 00.
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="leftUnionId", DataFormat=DataFormat.TwosComplement)]
        public int leftUnionId
        {
            get
            {
                return this._leftUnionId;
            }
            set
            {
                this._leftUnionId = value;
            }
        }
        
        [ProtoMember(2, IsRequired=true, Name="leftUnionName", DataFormat=DataFormat.Default)]
        public string leftUnionName
        {
            get
            {
                return this._leftUnionName;
            }
            set
            {
                this._leftUnionName = value;
            }
        }
        
        [ProtoMember(3, IsRequired=true, Name="rightUnionId", DataFormat=DataFormat.TwosComplement)]
        public int rightUnionId
        {
            get
            {
                return this._rightUnionId;
            }
            set
            {
                this._rightUnionId = value;
            }
        }
        
        [ProtoMember(4, IsRequired=true, Name="rightUnionName", DataFormat=DataFormat.Default)]
        public string rightUnionName
        {
            get
            {
                return this._rightUnionName;
            }
            set
            {
                this._rightUnionName = value;
            }
        }
        
        /// <summary>
        /// DefaultValue(false): false writes nothing, and true writes 28 01 as field 5.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="isWin", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool isWin
        {
            get
            {
                return this._isWin;
            }
            set
            {
                this._isWin = value;
            }
        }
        
        /// <summary>
        /// A 0 is left out; 3600 is written as 30 90 1C, the low seven bits first with the
        /// continuation bit set.
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="battleTime", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int battleTime
        {
            get
            {
                return this._battleTime;
            }
            set
            {
                this._battleTime = value;
            }
        }
        
        /// <summary>
        /// An optional int under key 38; a value of 0 is not written and reads back as 0.
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="battleResult", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int battleResult
        {
            get
            {
                return this._battleResult;
            }
            set
            {
                this._battleResult = value;
            }
        }
        
        /// <summary>
        /// An optional string under key 42: "" is skipped, and "ab" is written as 42 02 61 62.
        /// </summary>
        [ProtoMember(8, IsRequired=false, Name="leftServerName", DataFormat=DataFormat.Default), DefaultValue("")]
        public string leftServerName
        {
            get
            {
                return this._leftServerName;
            }
            set
            {
                this._leftServerName = value;
            }
        }
        
        [ProtoMember(9, IsRequired=false, Name="rightServerName", DataFormat=DataFormat.Default), DefaultValue("")]
        public string rightServerName
        {
            get
            {
                return this._rightServerName;
            }
            set
            {
                this._rightServerName = value;
            }
        }
        
        /// <summary>
        /// Field 10 is declared after the server names, and its key byte is 50; a 0 is not written.
        /// </summary>
        [DefaultValue(0), ProtoMember(10, IsRequired=false, Name="matchType", DataFormat=DataFormat.TwosComplement)]
        public int matchType
        {
            get
            {
                return this._matchType;
            }
            set
            {
                this._matchType = value;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
