/*
 * Holds three integers, runwayID, hangerIndex and planeCount, on tags 1 to 3, and serves as the
 * element type of PilotOfficerInfo.planePreparationInfos.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlanePreparationInfo")]
	public partial class PlanePreparationInfo : global::ProtoBuf.IExtensible
	{
		private int _runwayID = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"runwayID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int runwayID
		{
			get { return _runwayID; }
			set { _runwayID = value; }
		}
		private int _hangerIndex = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hangerIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int hangerIndex
		{
			get { return _hangerIndex; }
			set { _hangerIndex = value; }
		}
		/// <summary>
		/// A planeCount of zero is not written and cannot be told apart from an absent count. An
		/// entry with all three fields zero encodes as an empty message of length zero inside the
		/// parent list.
		/// </summary>
		private int _planeCount = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"planeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int planeCount
		{
			get { return _planeCount; }
			set { _planeCount = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Stores unknown tags so they are kept across round trips.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
