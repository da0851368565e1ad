/*
 * Sends only a repeated list of UnionBattlePointRank records in field 1, kept in the order the
 * sender added them.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="SReponseUnionBattlePointRankResultMsg1361")]
    public class SReponseUnionBattlePointRankResultMsg1361 : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Never null; each entry is written as key 0A, then its length, then its bytes, and an
        /// empty list writes no bytes.
        /// </summary>
        private readonly List<UnionBattlePointRank> _rankInfo = new List<UnionBattlePointRank>();
        
        [ProtoMember(1, Name="rankInfo", DataFormat=DataFormat.Default)]
        public List<UnionBattlePointRank> rankInfo
        {
            get
            {
                return this._rankInfo;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
