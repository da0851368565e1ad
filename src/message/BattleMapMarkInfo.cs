/*
 * Pairs two required ints, fields 1 and 2, into one record; it is the element type of the mark
 * lists in CAddBattleRoleMapMarkMsg1352 and SUpdateBattleRoleMapMarkMsg1353.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="BattleMapMarkInfo")]
    public class BattleMapMarkInfo : IExtensible
    {
        private int _roleId;
        private int _markIndex;
        private IExtension extensionObject;
        
        /// <summary>
        /// IsRequired makes the writer emit this even when it is 0; roleId 5 is written as the
        /// bytes 08 05 (key for field 1, varint 5).
        /// </summary>
        [ProtoMember(1, IsRequired=true, Name="roleId", DataFormat=DataFormat.TwosComplement)]
        public int roleId
        {
            get
            {
                return this._roleId;
            }
            set
            {
                this._roleId = value;
            }
        }
        
        /// <summary>
        /// Also always written; TwosComplement writes a negative index as a ten-byte varint, so -1
        /// costs 11 bytes with its key.
        /// </summary>
        [ProtoMember(2, IsRequired=true, Name="markIndex", DataFormat=DataFormat.TwosComplement)]
        public int markIndex
        {
            get
            {
                return this._markIndex;
            }
            set
            {
                this._markIndex = value;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
