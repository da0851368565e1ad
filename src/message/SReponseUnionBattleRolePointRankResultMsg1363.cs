/*
 * Sends one repeated field, roleRank, whose UnionBattleRankInfo elements are read and written as
 * nested messages.
 */
namespace message
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    
    [Serializable, ProtoContract(Name="SReponseUnionBattleRolePointRankResultMsg1363")]
    public class SReponseUnionBattleRolePointRankResultMsg1363 : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Get-only and created at construction, so callers fill it with Add; a read keeps the wire
        /// order of the entries.
        /// </summary>
        private readonly List<UnionBattleRankInfo> _roleRank = new List<UnionBattleRankInfo>();
        
        [ProtoMember(1, Name="roleRank", DataFormat=DataFormat.Default)]
        public List<UnionBattleRankInfo> roleRank
        {
            get
            {
                return this._roleRank;
            }
        }
        
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
