/*
 * Defines protobuf-net message contracts: request classes prefixed Req_ and answer classes
 * prefixed Ans_. They carry login, certificate, security password, player name, tech and battle
 * data. Each class only holds data, and protobuf-net reads the ProtoMember numbers and formats to
 * produce and parse the wire bytes. Every class implements IExtensible, so fields whose numbers it
 * does not know are kept when read and written back when the object is serialized again.
 * PlayerTechInfo is the one type nested in others: it appears as list entries in
 * Ans_GetPlayerTechInfo and as the required body of Ans_UnlockParts.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;

namespace MsgClass
{
    /// <summary>
    /// The wire format carries only the field numbers. Renaming a property does not change the
    /// bytes, but changing a ProtoMember number breaks compatibility with anything still using the
    /// old number.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Ans_ChangeBattle")]
    public class Ans_ChangeBattle : IExtensible
    {
        /// <summary>
        /// Backing fields hold the state; protobuf-net serializes through the attributed properties
        /// that expose them.
        /// </summary>
        private int _battleType;
		/// <summary>
		/// IsRequired = true makes protobuf-net write this field on every serialize, even when it
		/// is 0, so the receiver always gets an explicit battleType.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"battleType", DataFormat = DataFormat.TwosComplement)]
		public int battleType
		{
			get { return _battleType; }
			set { _battleType = value; }
		}
        /// <summary>
        /// The initializer must match the DefaultValue below. A value equal to DefaultValue is
        /// skipped on write, and an absent field leaves the initializer in place on read, so with
        /// both at -1 an unset nationID round-trips as -1.
        /// </summary>
        private int _nationID = -1;
		/// <summary>
		/// TwosComplement writes the int as a plain varint. Any negative value other than the
		/// skipped default -1 takes ten bytes, while small positive values take one or two.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = @"nationID", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(-1)]
		public int nationID
		{
			get { return _nationID; }
			set { _nationID = value; }
		}
        private int _missionID = -1;
		[ProtoMember(3, IsRequired = false, Name = @"missionID", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(-1)]
		public int missionID
		{
			get { return _missionID; }
			set { _missionID = value; }
		}
        /// <summary>
        /// Stores unknown fields captured during deserialization and stays null until protobuf-net
        /// asks for it with createIfMissing true.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// The explicit interface implementation keeps this hook off the public surface.
        /// Extensible.GetExtensionObject creates the store through the ref parameter only when
        /// createIfMissing is true, and otherwise returns whatever is already there.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    /// <summary>
    /// Has no fields, so it serializes to zero bytes unless extension data was captured; the
    /// message type alone identifies the request.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Req_GetPlayerTechInfo")]
    public class Req_GetPlayerTechInfo : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    [Serializable, ProtoContract(Name = @"Ans_GetPlayerTechInfo")]
    public class Ans_GetPlayerTechInfo : IExtensible
    {
        /// <summary>
        /// Created up front and readonly, so the list is never null. With only a getter,
        /// protobuf-net adds decoded entries to this existing instance, so deserializing into an
        /// object that already holds entries appends rather than replaces.
        /// </summary>
        private readonly List<MsgClass.PlayerTechInfo> _techInfos = new List<MsgClass.PlayerTechInfo>();
		/// <summary>
		/// Each PlayerTechInfo is written as its own length-delimited entry under field 1, one per
		/// list element. An empty list writes nothing.
		/// </summary>
		[ProtoMember(1, Name = @"techInfos", DataFormat = DataFormat.Default)]
        public List<MsgClass.PlayerTechInfo> techInfos
        {
            get { return _techInfos; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    /// <summary>
    /// Per-ship-class record with required shipClass and exp, two repeated int lists, and an
    /// optional camouflage that defaults to 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"PlayerTechInfo")]
    public class PlayerTechInfo : IExtensible
    {
        private int _shipClass;
		[ProtoMember(1, IsRequired = true, Name = @"shipClass", DataFormat = DataFormat.TwosComplement)]
		public int shipClass
		{
			get { return _shipClass; }
			set { _shipClass = value; }
		}
        private int _exp;
		[ProtoMember(2, IsRequired = true, Name = @"exp", DataFormat = DataFormat.TwosComplement)]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
        /// <summary>
        /// Repeated field without packing, so every element gets its own field-3 tag and list order
        /// is kept.
        /// </summary>
        private readonly List<int> _installPart = new List<int>();
		/// <summary>
		/// For example, a list holding 5, 7 and 9 is written as three separate field-3 varints and
		/// read back as 5, 7, 9.
		/// </summary>
		[ProtoMember(3, Name = @"installPart", DataFormat = DataFormat.TwosComplement)]
        public List<int> installPart
        {
            get { return _installPart; }
        }
		
        /// <summary>
        /// Uses the same encoding as installPart but under field 4. The two lists are independent
        /// and need not match in length.
        /// </summary>
        private readonly List<int> _developPart = new List<int>();
		[ProtoMember(4, Name = @"developPart", DataFormat = DataFormat.TwosComplement)]
        public List<int> developPart
        {
            get { return _developPart; }
        }
		
        /// <summary>
        /// default(int) is 0, so a camouflage of 0 is left off the wire and reads back as 0.
        /// </summary>
        private int _camouflage = default(int);
		[ProtoMember(5, IsRequired = false, Name = @"camouflage", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int camouflage
		{
			get { return _camouflage; }
			set { _camouflage = value; }
		}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    [Serializable, ProtoContract(Name = @"Req_UnLockClassType")]
    public class Req_UnLockClassType : IExtensible
    {
        private int _targetClass;
		[ProtoMember(1, IsRequired = true, Name = @"targetClass", DataFormat = DataFormat.TwosComplement)]
		public int targetClass
		{
			get { return _targetClass; }
			set { _targetClass = value; }
		}
        private int _moneyType;
		[ProtoMember(2, IsRequired = true, Name = @"moneyType", DataFormat = DataFormat.TwosComplement)]
		public int moneyType
		{
			get { return _moneyType; }
			set { _moneyType = value; }
		}
        /// <summary>
        /// Optional with default 0. A progress of 0 is never written, so the receiver cannot tell 0
        /// from absent.
        /// </summary>
        private int _progress = default(int);
		[ProtoMember(3, IsRequired = false, Name = @"progress", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int progress
		{
			get { return _progress; }
			set { _progress = value; }
		}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    /// <summary>
    /// classType, partType and partSet are required and always written; option is optional and
    /// omitted when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Req_UnLockParts")]
    public class Req_UnLockParts : IExtensible
    {
        private int _classType;
		[ProtoMember(1, IsRequired = true, Name = @"classType", DataFormat = DataFormat.TwosComplement)]
		public int classType
		{
			get { return _classType; }
			set { _classType = value; }
		}
        private int _partType;
		[ProtoMember(2, IsRequired = true, Name = @"partType", DataFormat = DataFormat.TwosComplement)]
		public int partType
		{
			get { return _partType; }
			set { _partType = value; }
		}
        private int _partSet;
		[ProtoMember(3, IsRequired = true, Name = @"partSet", DataFormat = DataFormat.TwosComplement)]
		public int partSet
		{
			get { return _partSet; }
			set { _partSet = value; }
		}
        private int _option = default(int);
		[ProtoMember(4, IsRequired = false, Name = @"option", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int option
		{
			get { return _option; }
			set { _option = value; }
		}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    [Serializable, ProtoContract(Name = @"Ans_UnlockParts")]
    public class Ans_UnlockParts : IExtensible
    {
        /// <summary>
        /// Required nested message, written as a length-delimited embedded PlayerTechInfo. Its own
        /// fields follow that class's rules, including its required shipClass and exp.
        /// </summary>
        private MsgClass.PlayerTechInfo _playerTechInfo;
		[ProtoMember(1, IsRequired = true, Name = @"playerTechInfo", DataFormat = DataFormat.Default)]
		public MsgClass.PlayerTechInfo playerTechInfo
		{
			get { return _playerTechInfo; }
			set { _playerTechInfo = value; }
		}
        /// <summary>
        /// partType, partSet and option mirror fields of Req_UnLockParts, but here they are
        /// optional and each is omitted when it is 0.
        /// </summary>
        private int _partType = default(int);
		[ProtoMember(2, IsRequired = false, Name = @"partType", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int partType
		{
			get { return _partType; }
			set { _partType = value; }
		}
        private int _partSet = default(int);
		[ProtoMember(3, IsRequired = false, Name = @"partSet", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int partSet
		{
			get { return _partSet; }
			set { _partSet = value; }
		}
        private int _option = default(int);
		[ProtoMember(4, IsRequired = false, Name = @"option", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int option
		{
			get { return _option; }
			set { _option = value; }
		}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    /// <summary>
    /// Both ints are required, so both are written even when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Req_ExchangeExp")]
    public class Req_ExchangeExp : IExtensible
    {
        private int _shipClass;
		[ProtoMember(1, IsRequired = true, Name = @"shipClass", DataFormat = DataFormat.TwosComplement)]
		public int shipClass
		{
			get { return _shipClass; }
			set { _shipClass = value; }
		}
        private int _exp;
		[ProtoMember(2, IsRequired = true, Name = @"exp", DataFormat = DataFormat.TwosComplement)]
		public int exp
		{
			get { return _exp; }
			set { _exp = value; }
		}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    /// <summary>
    /// Members 1 to 4 are required. Members 5 to 13 are optional, and each is skipped on write when
    /// it equals its declared default.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Req_Login")]
    public class Req_Login : IExtensible
    {
        private int _userID;
		[ProtoMember(1, IsRequired = true, Name = @"userID", DataFormat = DataFormat.TwosComplement)]
		public int userID
		{
			get { return _userID; }
			set { _userID = value; }
		}
        private int _playerID;
		[ProtoMember(2, IsRequired = true, Name = @"playerID", DataFormat = DataFormat.TwosComplement)]
		public int playerID
		{
			get { return _playerID; }
			set { _playerID = value; }
		}
        /// <summary>
        /// Carried as a signed 32-bit varint, so the value must fit in int range.
        /// </summary>
        private int _expireTime;
		[ProtoMember(3, IsRequired = true, Name = @"expireTime", DataFormat = DataFormat.TwosComplement)]
		public int expireTime
		{
			get { return _expireTime; }
			set { _expireTime = value; }
		}
        /// <summary>
        /// Required string, encoded on the wire as length-prefixed UTF-8.
        /// </summary>
        private string _certStr;
		[ProtoMember(4, IsRequired = true, Name = @"certStr", DataFormat = DataFormat.Default)]
		public string certStr
		{
			get { return _certStr; }
			set { _certStr = value; }
		}
        private int _sex = default(int);
		[ProtoMember(5, IsRequired = false, Name = @"sex", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int sex
		{
			get { return _sex; }
			set { _sex = value; }
		}
        /// <summary>
        /// The initializer and DefaultValue both use "0". An imei of "0" is omitted on write, and
        /// an absent imei reads back as "0". The same pairing applies to channel, ver and
        /// resourceVer.
        /// </summary>
        private string _imei = "0";
		[ProtoMember(6, IsRequired = false, Name = @"imei", DataFormat = DataFormat.Default)]
		[DefaultValue("0")]
		public string imei
		{
			get { return _imei; }
			set { _imei = value; }
		}
        private string _channel = "0";
		[ProtoMember(7, IsRequired = false, Name = @"channel", DataFormat = DataFormat.Default)]
		[DefaultValue("0")]
		public string channel
		{
			get { return _channel; }
			set { _channel = value; }
		}
        private string _ver = "0";
		[ProtoMember(8, IsRequired = false, Name = @"ver", DataFormat = DataFormat.Default)]
		[DefaultValue("0")]
		public string ver
		{
			get { return _ver; }
			set { _ver = value; }
		}
        private int _platType = default(int);
		[ProtoMember(9, IsRequired = false, Name = @"platType", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int platType
		{
			get { return _platType; }
			set { _platType = value; }
		}
        private int _identity = default(int);
		[ProtoMember(10, IsRequired = false, Name = @"identity", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int identity
		{
			get { return _identity; }
			set { _identity = value; }
		}
        private int _locale = default(int);
		[ProtoMember(11, IsRequired = false, Name = @"locale", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int locale
		{
			get { return _locale; }
			set { _locale = value; }
		}
        private string _resourceVer = "0";
		[ProtoMember(12, IsRequired = false, Name = @"resourceVer", DataFormat = DataFormat.Default)]
		[DefaultValue("0")]
		public string resourceVer
		{
			get { return _resourceVer; }
			set { _resourceVer = value; }
		}
        /// <summary>
        /// Starts as string.Empty with a matching DefaultValue, so an unset name is omitted on
        /// write and reads back as empty rather than null.
        /// </summary>
        private string _playerName = string.Empty;
		[ProtoMember(13, IsRequired = false, Name = @"playerName", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string playerName
		{
			get { return _playerName; }
			set { _playerName = value; }
		}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    /// <summary>
    /// ret, retMsg, time and playerName are required. The other four are optional ints that default
    /// to 0 and are omitted when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Ans_Login")]
    public class Ans_Login : IExtensible
    {
        private int _ret;
		[ProtoMember(1, IsRequired = true, Name = @"ret", DataFormat = DataFormat.TwosComplement)]
		public int ret
		{
			get { return _ret; }
			set { _ret = value; }
		}
        /// <summary>
        /// Required string with no initializer, so it is null on a freshly constructed object until
        /// it is set.
        /// </summary>
        private string _retMsg;
		[ProtoMember(2, IsRequired = true, Name = @"retMsg", DataFormat = DataFormat.Default)]
		public string retMsg
		{
			get { return _retMsg; }
			set { _retMsg = value; }
		}
        private int _time;
		[ProtoMember(3, IsRequired = true, Name = @"time", DataFormat = DataFormat.TwosComplement)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}
        private string _playerName;
		[ProtoMember(4, IsRequired = true, Name = @"playerName", DataFormat = DataFormat.Default)]
		public string playerName
		{
			get { return _playerName; }
			set { _playerName = value; }
		}
        private int _isBattling = default(int);
		[ProtoMember(5, IsRequired = false, Name = @"isBattling", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int isBattling
		{
			get { return _isBattling; }
			set { _isBattling = value; }
		}
        private int _progress = default(int);
		[ProtoMember(6, IsRequired = false, Name = @"progress", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int progress
		{
			get { return _progress; }
			set { _progress = value; }
		}
        private int _hasSecurityPasswd = default(int);
		[ProtoMember(7, IsRequired = false, Name = @"hasSecurityPasswd", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int hasSecurityPasswd
		{
			get { return _hasSecurityPasswd; }
			set { _hasSecurityPasswd = value; }
		}
        private int _timeOffset = default(int);
		[ProtoMember(8, IsRequired = false, Name = @"timeOffset", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int timeOffset
		{
			get { return _timeOffset; }
			set { _timeOffset = value; }
		}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    /// <summary>
    /// Holds a single required string, which is written on every serialize.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Req_VerifySecurityPassword")]
    public class Req_VerifySecurityPassword : IExtensible
    {
        private string _securityPassword;
		[ProtoMember(1, IsRequired = true, Name = @"securityPassword", DataFormat = DataFormat.Default)]
		public string securityPassword
		{
			get { return _securityPassword; }
			set { _securityPassword = value; }
		}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    /// <summary>
    /// expireTime here defaults to -1, with an initializer to match, unlike Ans_UpdateCertStr,
    /// where the default is 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Req_UpdateCertStr")]
    public class Req_UpdateCertStr : IExtensible
    {
        private string _certStr;
		[ProtoMember(1, IsRequired = true, Name = @"certStr", DataFormat = DataFormat.Default)]
		public string certStr
		{
			get { return _certStr; }
			set { _certStr = value; }
		}
        /// <summary>
        /// A value of -1 is omitted on write; any other negative value encodes as a ten-byte
        /// varint.
        /// </summary>
        private int _expireTime = -1;
		[ProtoMember(2, IsRequired = false, Name = @"expireTime", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(-1)]
		public int expireTime
		{
			get { return _expireTime; }
			set { _expireTime = value; }
		}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    [Serializable, ProtoContract(Name = @"Ans_UpdateCertStr")]
    public class Ans_UpdateCertStr : IExtensible
    {
        private string _certStr;
		[ProtoMember(1, IsRequired = true, Name = @"certStr", DataFormat = DataFormat.Default)]
		public string certStr
		{
			get { return _certStr; }
			set { _certStr = value; }
		}
        /// <summary>
        /// Has no initializer, so the field starts at 0, which matches DefaultValue(default(int));
        /// a value of 0 is omitted on write.
        /// </summary>
        private int _expireTime;
		[ProtoMember(2, IsRequired = false, Name = @"expireTime", DataFormat = DataFormat.TwosComplement)]
		[DefaultValue(default(int))]
		public int expireTime
		{
			get { return _expireTime; }
			set { _expireTime = value; }
		}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    [Serializable, ProtoContract(Name = @"Req_UpdateSecurityPassword")]
    public class Req_UpdateSecurityPassword : IExtensible
    {
        private string _securityPassword;
		[ProtoMember(1, IsRequired = true, Name = @"securityPassword", DataFormat = DataFormat.Default)]
		public string securityPassword
		{
			get { return _securityPassword; }
			set { _securityPassword = value; }
		}
        /// <summary>
        /// Optional with an empty default, so leaving it unset sends only field 1.
        /// </summary>
        private string _oldSecurityPassword = string.Empty;
		[ProtoMember(2, IsRequired = false, Name = @"oldSecurityPassword", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string oldSecurityPassword
		{
			get { return _oldSecurityPassword; }
			set { _oldSecurityPassword = value; }
		}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    /// <summary>
    /// A single required int, always written even when 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Ans_RecommendServer")]
    public class Ans_RecommendServer : IExtensible
    {
        private int _recommendSvrID;
		[ProtoMember(1, IsRequired = true, Name = @"recommendSvrID", DataFormat = DataFormat.TwosComplement)]
		public int recommendSvrID
		{
			get { return _recommendSvrID; }
			set { _recommendSvrID = value; }
		}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    [Serializable, ProtoContract(Name = @"Req_UpdatePlayerName")]
    public class Req_UpdatePlayerName : IExtensible
    {
        /// <summary>
        /// Unlike in Req_Login, playerName here is optional, so leaving it at its default produces
        /// an empty message body.
        /// </summary>
        private string _playerName = string.Empty;
		[ProtoMember(1, IsRequired = false, Name = @"playerName", DataFormat = DataFormat.Default)]
		[DefaultValue("")]
		public string playerName
		{
			get { return _playerName; }
			set { _playerName = value; }
		}
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


    /// <summary>
    /// Has no fields; like Req_GetPlayerTechInfo, it sends an empty body, and the message type
    /// alone carries the request.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Req_GetPlayerWarsInfo")]
    public class Req_GetPlayerWarsInfo : IExtensible
    {
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
