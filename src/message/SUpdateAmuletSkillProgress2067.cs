/*
 * Protobuf-net contract whose single field is a repeated list of AmuletSkillProgressUpdateInfo
 * skill/progress pairs.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace message
{
	[Serializable, ProtoContract(Name="SUpdateAmuletSkillProgress2067")]
	public class SUpdateAmuletSkillProgress2067 : IExtensible
	{
		private IExtension extensionObject;
		/// <summary>
		/// Readonly and never null. An empty list sends no entries. Duplicate skill ids are kept as
		/// separate elements, because nothing here checks for them.
		/// </summary>
		private readonly List<AmuletSkillProgressUpdateInfo> _progressInfo = new List<AmuletSkillProgressUpdateInfo>();

		public SUpdateAmuletSkillProgress2067(){}

		[ProtoMember(1, Name="progressInfo", DataFormat = DataFormat.Default)]
		public List<AmuletSkillProgressUpdateInfo> progressInfo
		{
			get { return this._progressInfo; }
		}

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	} 

}
