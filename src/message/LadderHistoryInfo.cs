/*
 * Records one ladder battle as a protobuf-net message: four required ints and a repeated list of
 * skill ids. It is the element type of LadderSeasonCampInfo.historyRecords.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace message
{
    [Serializable, ProtoContract(Name = @"LadderHistoryInfo")]
    public partial class LadderHistoryInfo : IExtensible
    {
        public LadderHistoryInfo() { }
		
        private int _battleTime;
        [ProtoMember(1, IsRequired = true, Name = @"battleTime", DataFormat = DataFormat.TwosComplement)]
        public int battleTime
        {
            get { return _battleTime; }
            set { _battleTime = value; }
        }
        /// <summary>
        /// Readonly and initialised here, so callers add skills instead of assigning a list;
        /// reading into an existing instance appends to whatever the list already holds.
        /// </summary>
        private readonly List<int> _useSkills = new List<int>();
        [ProtoMember(2, Name = @"useSkills", DataFormat = DataFormat.TwosComplement)]
        public List<int> useSkills
        {
            get { return _useSkills; }
        }
  
        private int _isWin;
        /// <summary>
        /// isWin is carried as an int rather than a bool, so any integer the sender writes
        /// survives; under TwosComplement a negative value takes a ten-byte varint.
        /// </summary>
        [ProtoMember(3, IsRequired = true, Name = @"isWin", DataFormat = DataFormat.TwosComplement)]
        public int isWin
        {
            get { return _isWin; }
            set { _isWin = value; }
        }
        private int _battlePoint;
        [ProtoMember(4, IsRequired = true, Name = @"battlePoint", DataFormat = DataFormat.TwosComplement)]
        public int battlePoint
        {
            get { return _battlePoint; }
            set { _battlePoint = value; }
        }
        private int _isMvp;
        [ProtoMember(5, IsRequired = true, Name = @"isMvp", DataFormat = DataFormat.TwosComplement)]
        public int isMvp
        {
            get { return _isMvp; }
            set { _isMvp = value; }
        }
  
        private IExtension extensionObject;
    
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
