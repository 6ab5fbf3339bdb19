/*
 * Protobuf-net record that summarizes one team and is the element type of Ans_GetTeamList's list.
 * Only teamID in field 1 is required. The other seven fields are optional, and their defaults are
 * 0, except the text "null" for teamName and the empty string for leaderName. Fields equal to
 * their defaults are left off the wire, so sparsely filled entries stay small in a long list.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace MsgClass
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"TeamSimpleInfo")]
	public partial class TeamSimpleInfo : global::ProtoBuf.IExtensible
	{		
		private int _teamID;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"teamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int teamID
		{
			get { return _teamID; }
			set { _teamID = value; }
		}
		/// <summary>
		/// Optional with a default of 0. A count of 0 sends no field 2, and a reader sees 0 either
		/// way.
		/// </summary>
		private int _memberNum = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"memberNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int memberNum
		{
			get { return _memberNum; }
			set { _memberNum = value; }
		}
		/// <summary>
		/// The explicit cast and the DefaultValue both give the text "null". A team with exactly
		/// that name is not written, and it reads back unchanged.
		/// </summary>
		private string _teamName = (string)"null";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"teamName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("null")]
		public string teamName
		{
			get { return _teamName; }
			set { _teamName = value; }
		}
		private int _battleRating = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"battleRating", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int battleRating
		{
			get { return _battleRating; }
			set { _battleRating = value; }
		}
		private int _leaderPlayerID = default(int);
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"leaderPlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int leaderPlayerID
		{
			get { return _leaderPlayerID; }
			set { _leaderPlayerID = value; }
		}
		private string _leaderName = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"leaderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string leaderName
		{
			get { return _leaderName; }
			set { _leaderName = value; }
		}
		private int _leaderLv = default(int);
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"leaderLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int leaderLv
		{
			get { return _leaderLv; }
			set { _leaderLv = value; }
		}
		/// <summary>
		/// Kept as an int, not a bool. Zero is the default and is skipped, while any other value is
		/// written as a varint; for example, 1 costs two bytes including its tag.
		/// </summary>
		private int _hasPassword = default(int);
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"hasPassword", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int hasPassword
		{
			get { return _hasPassword; }
			set { _hasPassword = value; }
		}
		/// <summary>
		/// Lets fields outside this contract pass through a read and a write. It is allocated only
		/// when GetExtensionObject is asked to create it.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
