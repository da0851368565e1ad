/*
 * Holds a repeated list of member summaries under tag 1 and two optional integers, a current step
 * and a countdown. The list is fixed at construction and filled in place, and the integers are
 * left out of the output when zero.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;

namespace message
{
	[Serializable]
	[ProtoContract(Name = @"SReconnSwornInfo934")]
	public partial class SReconnSwornInfo934 : IExtensible
	{
		public SReconnSwornInfo934() {}
		
		/// <summary>
		/// Reading appends to this list, so filling an instance that already has entries adds to
		/// them.
		/// </summary>
		private readonly List<SwornMemberSimpleInfo> _agreeMemList = new List<SwornMemberSimpleInfo>();
		[ProtoMember(1, Name = @"agreeMemList", DataFormat = DataFormat.Default)]
		public List<SwornMemberSimpleInfo> agreeMemList
		{
			get { return _agreeMemList; }
		}
		
		private int _currSwornStep = default(int);
		[ProtoMember(2, IsRequired = false, Name = @"currSwornStep", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int currSwornStep
		{
			get { return _currSwornStep; }
			set { _currSwornStep = value; }
		}
		private int _countDown = default(int);
		[ProtoMember(3, IsRequired = false, Name = @"countDown", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValue(default(int))]
		public int countDown
		{
			get { return _countDown; }
			set { _countDown = value; }
		}
		
		IExtension extensionObject;
		IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
