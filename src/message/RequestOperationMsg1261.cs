/*
 * Declares protobuf-net data contracts that hold only state, with no logic beyond property access.
 * The serializer turns them into protobuf bytes and back by the field numbers in their ProtoMember
 * attributes. SResponseOperation1262 holds a repeated list of OperationInfo, and each
 * OperationInfo holds a repeated list of OperationLibInfo, so one serialized
 * SResponseOperation1262 is a two-level tree. Every class implements IExtensible with its own
 * private extension object, so fields whose numbers a class does not declare survive a
 * read-then-write round trip. Properties can be set in any order before serializing.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace message
{
	/// <summary>
	/// Both fields are optional. protobuf-net leaves a property out of the output when it equals
	/// its DefaultValue, and a reader that finds the field absent keeps the initializer value,
	/// which matches that default, so both sides end up with the same value.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CRequestOperation1261")]
	public class CRequestOperation1261 : global::ProtoBuf.IExtensible
	{
		public CRequestOperation1261() {}
		
	
		private string _pid = "";
		/// <summary>
		/// Strings are written length-delimited as UTF-8. Only field numbers reach the wire, so
		/// renaming the property or its Name keeps old data readable, while changing the number 1
		/// does not.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string pid
		{
			get { return _pid; }
			set { _pid = value; }
		}
		private string _gid = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"gid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string gid
		{
			get { return _gid; }
			set { _gid = value; }
		}
		/// <summary>
		/// Holds fields read with numbers this class does not declare, so they are written back on
		/// the next serialize. GetExtensionObject creates it only when createIfMissing is true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	/// <summary>
	/// Fields 1 and 2 are required, so they are written even when operation is 0 or isOpen is
	/// false. Fields 4 to 9 are written only when they differ from their defaults.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OperationInfo")]
	public class OperationInfo : global::ProtoBuf.IExtensible
	{
		public OperationInfo() {}
		
		private int _operation;
		/// <summary>
		/// TwosComplement writes a plain varint. Operation = 300 takes two payload bytes, while
		/// operation = -1 is sign-extended to 64 bits and takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"operation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int operation
		{
			get { return _operation; }
			set { _operation = value; }
		}
		private bool _isOpen;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool isOpen
		{
			get { return _isOpen; }
			set { _isOpen = value; }
		}
		/// <summary>
		/// Get-only and created with the object, so it is never null through this class, and
		/// callers fill it with Add. Each entry is written as its own field 3 message in list
		/// order, and reading into an existing instance appends to the list rather than replacing
		/// it.
		/// </summary>
		private readonly System.Collections.Generic.List<OperationLibInfo> _libList = new System.Collections.Generic.List<OperationLibInfo>();
		[global::ProtoBuf.ProtoMember(3, Name=@"libList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<OperationLibInfo> libList
		{
			get { return _libList; }
		}
 
		private int _dailyReward;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"dailyReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int dailyReward
		{
			get { return _dailyReward; }
			set { _dailyReward = value; }
		}
		/// <summary>
		/// A long varint. Like the other optional fields, a value of 0 is not written, so a reader
		/// cannot tell 0 from a missing field.
		/// </summary>
		private long _remainTime;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"remainTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long remainTime
		{
			get { return _remainTime; }
			set { _remainTime = value; }
		}
		private long _lastRefreshTime;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"lastRefreshTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long lastRefreshTime
		{
			get { return _lastRefreshTime; }
			set { _lastRefreshTime = value; }
		}
		/// <summary>
		/// Starts null and is written only when non-null, so code that reads kvv from received data
		/// must check for null first. When present it is a nested message in field 7.
		/// </summary>
		private IntIntKeyVal _kvv = null;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"kvv", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public IntIntKeyVal kvv
		{
			get { return _kvv; }
			set { _kvv = value; }
		}
		private int _operationAddPram;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"operationAddPram", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int operationAddPram
		{
			get { return _operationAddPram; }
			set { _operationAddPram = value; }
		}
		private int _activityTabId;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"activityTabId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int activityTabId
		{
			get { return _activityTabId; }
			set { _activityTabId = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	/// <summary>
	/// Element type of OperationInfo.libList. With count 0 and leftCount 5, only fields 1, 2 and 4
	/// are written: the first two are required, and count equals its default.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"OperationLibInfo")]
	public class OperationLibInfo : global::ProtoBuf.IExtensible
	{
		public OperationLibInfo() {}
		
		private int _operationLib;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"operationLib", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int operationLib
		{
			get { return _operationLib; }
			set { _operationLib = value; }
		}
		private int _canGet;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"canGet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int canGet
		{
			get { return _canGet; }
			set { _canGet = value; }
		}
  
		private int _count;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private int _leftCount;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"leftCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int leftCount
		{
			get { return _leftCount; }
			set { _leftCount = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SResponseOperation1262")]
	public class SResponseOperation1262 : global::ProtoBuf.IExtensible
	{
		public SResponseOperation1262() {}
		
		/// <summary>
		/// Each OperationInfo here carries its own libList, so the whole nested tree is written in
		/// one pass and read back with list order kept.
		/// </summary>
		private readonly System.Collections.Generic.List<OperationInfo> _operateList = new System.Collections.Generic.List<OperationInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"operateList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public System.Collections.Generic.List<OperationInfo> operateList
		{
			get { return _operateList; }
		}
 
		private int _operationVersion;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"operationVersion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int operationVersion
		{
			get { return _operationVersion; }
			set { _operationVersion = value; }
		}
		private string _cdn = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cdn", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string cdn
		{
			get { return _cdn; }
			set { _cdn = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	/// <summary>
	/// opration and rewardType are required and always written, while operationLib is optional.
	/// With opration 3, rewardType 1 and operationLib 0, only fields 1 and 2 appear.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CReqOpReward1263")]
	public class CReqOpReward1263 : global::ProtoBuf.IExtensible
	{
		public CReqOpReward1263() {}
		
  
		private int _opration;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"opration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int opration
		{
			get { return _opration; }
			set { _opration = value; }
		}
		private int _rewardType;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rewardType
		{
			get { return _rewardType; }
			set { _rewardType = value; }
		}
		private int _operationLib;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"operationLib", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int operationLib
		{
			get { return _operationLib; }
			set { _operationLib = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	

	/// <summary>
	/// Uses the same names as CReqOpReward1263 but at different numbers: opration is 2 here and 1
	/// there. Bytes of one type therefore cannot be read as the other, and values must be copied
	/// property by property.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SRspOpRewardResult1264")]
	public class SRspOpRewardResult1264 : global::ProtoBuf.IExtensible
	{
		public SRspOpRewardResult1264() {}
		
		private bool _rst;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"rst", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool rst
		{
			get { return _rst; }
			set { _rst = value; }
		}
		private int _opration;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"opration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int opration
		{
			get { return _opration; }
			set { _opration = value; }
		}
		private int _rewardType;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"rewardType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int rewardType
		{
			get { return _rewardType; }
			set { _rewardType = value; }
		}
		private int _operationLib;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"operationLib", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int operationLib
		{
			get { return _operationLib; }
			set { _operationLib = value; }
		}
		private int _failReason;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"failReason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int failReason
		{
			get { return _failReason; }
			set { _failReason = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
