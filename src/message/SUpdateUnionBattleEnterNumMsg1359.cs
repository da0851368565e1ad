/*
 * Sends a repeated list of UnionBattleEnterNumInfo records, each pairing two required ints, as
 * field 1.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="SUpdateUnionBattleEnterNumMsg1359")]
    public class SUpdateUnionBattleEnterNumMsg1359 : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Created at construction; an entry with unionId 5 and unionEnterNum 3 is written as 0A 04
        /// 08 05 10 03, the length 4 covering the nested bytes.
        /// </summary>
        private readonly List<UnionBattleEnterNumInfo> _enterNum = new List<UnionBattleEnterNumInfo>();
        
        [ProtoMember(1, Name="enterNum", DataFormat=DataFormat.Default)]
        public List<UnionBattleEnterNumInfo> enterNum
        {
            get
            {
                return this._enterNum;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
