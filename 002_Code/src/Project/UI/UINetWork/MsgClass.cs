/*
 * Defines protobuf-net message contracts for ship, gun, part, officer, plane and team data, each a
 * plain data holder with numbered ProtoMember properties over private backing fields. Required
 * scalars are always written. Optional ones are skipped whenever they equal their DefaultValue,
 * and each optional field's initializer matches that attribute, so an absent field reads back as
 * the same value. Repeated fields are getter-only lists that the serializer fills in place. Every
 * class keeps an extension slot so that fields it does not declare survive a read-and-write round
 * trip.
 */
namespace MsgClass
{
    /// <summary>
    /// Both members are required, so both are written even at their defaults. For example, dockID 3
    /// and shipName "Ab" encode as 08 03 12 02 41 42: the key, then the varint 3, then the key for
    /// tag 2 as length-delimited, then the length 2, then the UTF-8 bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Req_ChangeShipName")]
    public class Req_ChangeShipName : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Because IsRequired is true, a dockID of 0 is still sent as 08 00, so the receiver always
        /// finds tag 1 in the payload.
        /// </summary>
        public Req_ChangeShipName() {}        private int _dockID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dockID
        {
            get { return _dockID; }
            set { _dockID = value; }
        }
        /// <summary>
        /// DataFormat.Default for a string means a length-delimited UTF-8 field under key 0x12,
        /// with its length prefix counted in bytes rather than characters.
        /// </summary>
        private string _shipName;        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"shipName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string shipName
        {
            get { return _shipName; }
            set { _shipName = value; }
        }

        /// <summary>
        /// Holds fields read from the wire whose tag numbers this class does not declare, so that
        /// serializing the instance again writes them back. It stays null until protobuf-net asks
        /// for it with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, reachable only through IExtensible.
        /// Extensible.GetExtensionObject creates the store on demand through the ref field, or
        /// returns null when nothing is stored and creation was not requested.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only dockID is required. The other six ints default to 0 and are left out of the payload
    /// while they stay 0. For example, dockID 2 with gunNum 4 and everything else 0 encodes as 08
    /// 02 28 04, where 0x28 is the key for tag 5 as a varint.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Req_ModifyGun")]
    public class Req_ModifyGun : global::ProtoBuf.IExtensible
    {
        public Req_ModifyGun() {}        private int _dockID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dockID
        {
            get { return _dockID; }
            set { _dockID = value; }
        }
        /// <summary>
        /// The initializer and DefaultValue must stay equal. Otherwise a value equal to the
        /// attribute is dropped on write and read back as the initializer instead.
        /// </summary>
        private int _setID = default(int);        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"setID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int setID
        {
            get { return _setID; }
            set { _setID = value; }
        }
        /// <summary>
        /// TwosComplement is a plain varint: small non-negative values take one byte, while any
        /// negative value is sign-extended and takes ten bytes.
        /// </summary>
        private int _bulletA = default(int);        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"bulletA", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bulletA
        {
            get { return _bulletA; }
            set { _bulletA = value; }
        }
        private int _bulletB = default(int);        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"bulletB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int bulletB
        {
            get { return _bulletB; }
            set { _bulletB = value; }
        }
        /// <summary>
        /// As with the other optional ints, a gunNum of 0 produces no bytes at all, so the reader
        /// cannot tell an explicit 0 from an unset field.
        /// </summary>
        private int _gunNum = default(int);        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"gunNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gunNum
        {
            get { return _gunNum; }
            set { _gunNum = value; }
        }
        private int _option = default(int);        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"option", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int option
        {
            get { return _option; }
            set { _option = value; }
        }
        /// <summary>
        /// Tag 7 is the highest used here. Tag numbers define the wire layout, so an added field
        /// needs an unused tag, and renumbering an existing one changes what older payloads mean.
        /// </summary>
        private int _gunType = default(int);        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"gunType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gunType
        {
            get { return _gunType; }
            set { _gunType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Echoes the required dockID and carries any number of PlayerShipGunInfo entries under tag 2,
    /// each written as its own length-delimited record.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Ans_ModifyGun")]
    public class Ans_ModifyGun : global::ProtoBuf.IExtensible
    {
        public Ans_ModifyGun() {}        private int _dockID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dockID
        {
            get { return _dockID; }
            set { _dockID = value; }
        }
        /// <summary>
        /// The list is readonly with no setter, so protobuf-net adds decoded items to this instance
        /// rather than replacing it. Deserializing into a fresh object starts from empty, while
        /// merging into an existing one appends. An empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerShipGunInfo> _shipGunInfo = new global::System.Collections.Generic.List<PlayerShipGunInfo>();        [global::ProtoBuf.ProtoMember(2, Name=@"shipGunInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerShipGunInfo> shipGunInfo
        {
            get { return _shipGunInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// dockID, partType and partSet are all required and always written. modifyType is written only
    /// when non-zero. For example, 1, 2, 3 with modifyType 0 gives 08 01 10 02 18 03.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Req_ModifyParts")]
    public class Req_ModifyParts : global::ProtoBuf.IExtensible
    {
        public Req_ModifyParts() {}        private int _dockID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dockID
        {
            get { return _dockID; }
            set { _dockID = value; }
        }
        private int _partType;        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"partType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int partType
        {
            get { return _partType; }
            set { _partType = value; }
        }
        private int _partSet;        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"partSet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int partSet
        {
            get { return _partSet; }
            set { _partSet = value; }
        }
        private int _modifyType = default(int);        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"modifyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int modifyType
        {
            get { return _modifyType; }
            set { _modifyType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A single required int. Even dockID 0 yields the two bytes 08 00, so this message never
    /// serializes to an empty payload.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Req_SellShip")]
    public class Req_SellShip : global::ProtoBuf.IExtensible
    {
        public Req_SellShip() {}        private int _dockID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dockID
        {
            get { return _dockID; }
            set { _dockID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// dataIDs is not marked packed, so each id gets its own key. With {7, 9} and modifyType left
    /// at 1, the payload is 08 07 08 09, and modifyType adds nothing because it equals its default.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Req_ModifyOfficer")]
    public class Req_ModifyOfficer : global::ProtoBuf.IExtensible
    {
        public Req_ModifyOfficer() {}        private readonly global::System.Collections.Generic.List<int> _dataIDs = new global::System.Collections.Generic.List<int>();        [global::ProtoBuf.ProtoMember(1, Name=@"dataIDs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> dataIDs
        {
            get { return _dataIDs; }
        }

        /// <summary>
        /// Starts at 1, so a new instance already carries 1 without a setter call. Setting 0 is the
        /// case that costs bytes: 10 00.
        /// </summary>
        private int _modifyType = (int)1;        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"modifyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)1)]
        public int modifyType
        {
            get { return _modifyType; }
            set { _modifyType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The tag order here is the reverse of Req_ModifyOfficer: modifyType is required tag 1 and
    /// dataIDs is tag 2. The two layouts are therefore not interchangeable on the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Ans_ModifyOfficer")]
    public class Ans_ModifyOfficer : global::ProtoBuf.IExtensible
    {
        public Ans_ModifyOfficer() {}        private int _modifyType;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"modifyType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int modifyType
        {
            get { return _modifyType; }
            set { _modifyType = value; }
        }
        /// <summary>
        /// An empty dataIDs list sends no tag-2 entries, and the reader then sees an empty list
        /// rather than null, since the field is initialized and readonly.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _dataIDs = new global::System.Collections.Generic.List<int>();        [global::ProtoBuf.ProtoMember(2, Name=@"dataIDs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> dataIDs
        {
            get { return _dataIDs; }
        }

        /// <summary>
        /// Each PlayerOfficerInfo is written as a length-delimited record under key 0x1A, and
        /// repeated entries are appended in wire order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerOfficerInfo> _officerInfo = new global::System.Collections.Generic.List<PlayerOfficerInfo>();        [global::ProtoBuf.ProtoMember(3, Name=@"officerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerOfficerInfo> officerInfo
        {
            get { return _officerInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// transDataID is always sent. costDataIDs may hold zero or more ints, each written separately
    /// under key 0x10, and duplicates are kept as separate entries.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Req_TransRank")]
    public class Req_TransRank : global::ProtoBuf.IExtensible
    {
        public Req_TransRank() {}        private int _transDataID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"transDataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int transDataID
        {
            get { return _transDataID; }
            set { _transDataID = value; }
        }
        private readonly global::System.Collections.Generic.List<int> _costDataIDs = new global::System.Collections.Generic.List<int>();        [global::ProtoBuf.ProtoMember(2, Name=@"costDataIDs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> costDataIDs
        {
            get { return _costDataIDs; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Ans_TransRank")]
    public class Ans_TransRank : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Uses the same tags 1 and 2 for the same fields as Req_TransRank, so those two fields
        /// decode the same way from either message, and tag 3 adds the officer record.
        /// </summary>
        public Ans_TransRank() {}        private int _transDataID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"transDataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int transDataID
        {
            get { return _transDataID; }
            set { _transDataID = value; }
        }
        private readonly global::System.Collections.Generic.List<int> _costDataIDs = new global::System.Collections.Generic.List<int>();        [global::ProtoBuf.ProtoMember(2, Name=@"costDataIDs", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> costDataIDs
        {
            get { return _costDataIDs; }
        }

        /// <summary>
        /// Defaults to null, and null is not written. A reader that gets no tag 3 keeps null, so
        /// consumers need a null check before using it.
        /// </summary>
        private PlayerOfficerInfo _officerInfo = null;        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"officerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PlayerOfficerInfo officerInfo
        {
            get { return _officerInfo; }
            set { _officerInfo = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Req_RefreshShipStatusInfo")]
    public class Req_RefreshShipStatusInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Same one-field layout as Req_SellShip. The payload alone therefore cannot say which of
        /// the two it is.
        /// </summary>
        public Req_RefreshShipStatusInfo() {}        private int _dockID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dockID
        {
            get { return _dockID; }
            set { _dockID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Ans_RefreshShipStatusInfo")]
    public class Ans_RefreshShipStatusInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// dockID is required. statusInfo is optional and nested under key 0x12.
        /// </summary>
        public Ans_RefreshShipStatusInfo() {}        private int _dockID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dockID
        {
            get { return _dockID; }
            set { _dockID = value; }
        }
        /// <summary>
        /// Left null when the sender omits it, and a null value is skipped on write because it
        /// equals the DefaultValue.
        /// </summary>
        private PlayerShipStatusInfo _statusInfo = null;        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"statusInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PlayerShipStatusInfo statusInfo
        {
            get { return _statusInfo; }
            set { _statusInfo = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// id is required and uiType defaults to 1. For example, id 5 with uiType 1 encodes as just 08
    /// 05, and changing uiType to 2 appends 10 02.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Req_ClickOfficer")]
    public class Req_ClickOfficer : global::ProtoBuf.IExtensible
    {
        public Req_ClickOfficer() {}        private int _id;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// Because the initializer is 1, a reader that receives no tag 2 reports 1, not 0.
        /// </summary>
        private int _uiType = (int)1;        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"uiType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)1)]
        public int uiType
        {
            get { return _uiType; }
            set { _uiType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Only dataID is required. dockID, setsID and param are dropped while 0, and upType is dropped
    /// while 1. For example, dataID 10, setsID 2 and the rest at defaults encodes as 08 0A 18 02,
    /// where 0x18 is the key for tag 3.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Req_UpOfficer")]
    public class Req_UpOfficer : global::ProtoBuf.IExtensible
    {
        public Req_UpOfficer() {}        private int _dataID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dataID
        {
            get { return _dataID; }
            set { _dataID = value; }
        }
        private int _dockID = default(int);        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int dockID
        {
            get { return _dockID; }
            set { _dockID = value; }
        }
        private int _setsID = default(int);        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"setsID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int setsID
        {
            get { return _setsID; }
            set { _setsID = value; }
        }
        private int _param = default(int);        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int param
        {
            get { return _param; }
            set { _param = value; }
        }
        /// <summary>
        /// Unlike the zero-default ints above it, upType costs bytes only when it differs from 1.
        /// </summary>
        private int _upType = (int)1;        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"upType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)1)]
        public int upType
        {
            get { return _upType; }
            set { _upType = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// dataID is always present. officerInfo may repeat, and an answer with no officers still
    /// parses to an empty list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Ans_UpOfficer")]
    public class Ans_UpOfficer : global::ProtoBuf.IExtensible
    {
        public Ans_UpOfficer() {}        private int _dataID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dataID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dataID
        {
            get { return _dataID; }
            set { _dataID = value; }
        }
        private readonly global::System.Collections.Generic.List<PlayerOfficerInfo> _officerInfo = new global::System.Collections.Generic.List<PlayerOfficerInfo>();        [global::ProtoBuf.ProtoMember(2, Name=@"officerInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerOfficerInfo> officerInfo
        {
            get { return _officerInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries two independent repeated lists of nested messages. Their entries are written in list
    /// order under keys 0x12 and 0x1A, and neither list is required.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Req_ModifyPlane")]
    public class Req_ModifyPlane : global::ProtoBuf.IExtensible
    {
        public Req_ModifyPlane() {}        private int _dockID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dockID
        {
            get { return _dockID; }
            set { _dockID = value; }
        }
        private readonly global::System.Collections.Generic.List<PlaneInfo> _planeInfo = new global::System.Collections.Generic.List<PlaneInfo>();        [global::ProtoBuf.ProtoMember(2, Name=@"planeInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlaneInfo> planeInfo
        {
            get { return _planeInfo; }
        }

        private readonly global::System.Collections.Generic.List<PlaneWeaponInfo> _planeWeaponInfo = new global::System.Collections.Generic.List<PlaneWeaponInfo>();        [global::ProtoBuf.ProtoMember(3, Name=@"planeWeaponInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlaneWeaponInfo> planeWeaponInfo
        {
            get { return _planeWeaponInfo; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// planeID is required and planeCount is optional with 0 as its default. For example, planeID 3
    /// with planeCount 2 is 08 03 10 02, which appears inside Req_ModifyPlane as 12 04 08 03 10 02.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PlaneInfo")]
    public class PlaneInfo : global::ProtoBuf.IExtensible
    {
        public PlaneInfo() {}        private int _planeID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"planeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int planeID
        {
            get { return _planeID; }
            set { _planeID = value; }
        }
        /// <summary>
        /// A count of 0 is omitted, so a receiver cannot tell it apart from a count that was never
        /// set.
        /// </summary>
        private int _planeCount = default(int);        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"planeCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int planeCount
        {
            get { return _planeCount; }
            set { _planeCount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same shape as PlaneInfo. Nested in Req_ModifyPlane, each entry is prefixed by key 0x1A and
    /// its byte length.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="PlaneWeaponInfo")]
    public class PlaneWeaponInfo : global::ProtoBuf.IExtensible
    {
        public PlaneWeaponInfo() {}        private int _planeWeaponID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"planeWeaponID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int planeWeaponID
        {
            get { return _planeWeaponID; }
            set { _planeWeaponID = value; }
        }
        /// <summary>
        /// Defaults to 0 and is left off the wire at 0.
        /// </summary>
        private int _planeWeaponCount = default(int);        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"planeWeaponCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int planeWeaponCount
        {
            get { return _planeWeaponCount; }
            set { _planeWeaponCount = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Declares no members, so it serializes to zero bytes unless extension data was picked up
    /// earlier.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Req_GetPlayerTeamInfo")]
    public class Req_GetPlayerTeamInfo : global::ProtoBuf.IExtensible
    {
        public Req_GetPlayerTeamInfo() {}
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// teamInfo is marked required but has no initializer, so it is null on a new instance until it
    /// is assigned or read from the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Ans_GetPlayerTeamInfo")]
    public class Ans_GetPlayerTeamInfo : global::ProtoBuf.IExtensible
    {
        public Ans_GetPlayerTeamInfo() {}        private TeamInfo _teamInfo;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"teamInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public TeamInfo teamInfo
        {
            get { return _teamInfo; }
            set { _teamInfo = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// teamID is the only required member. The list of members and the optional name, rating, flag
    /// and password round out the record.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="TeamInfo")]
    public class TeamInfo : global::ProtoBuf.IExtensible
    {
        public TeamInfo() {}        private int _teamID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"teamID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int teamID
        {
            get { return _teamID; }
            set { _teamID = value; }
        }
        /// <summary>
        /// The default is the four-letter text "null", not a null reference. A name equal to that
        /// text is left out on write, and an absent tag 2 reads back as "null".
        /// </summary>
        private string _teamName = "null";        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"teamName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("null")]
        public string teamName
        {
            get { return _teamName; }
            set { _teamName = value; }
        }
        private int _battleRating = default(int);        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"battleRating", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleRating
        {
            get { return _battleRating; }
            set { _battleRating = value; }
        }
        /// <summary>
        /// Each TeamMemberInfo is a length-delimited record under key 0x22. The list starts empty
        /// and keeps wire order.
        /// </summary>
        private readonly global::System.Collections.Generic.List<TeamMemberInfo> _members = new global::System.Collections.Generic.List<TeamMemberInfo>();        [global::ProtoBuf.ProtoMember(4, Name=@"members", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<TeamMemberInfo> members
        {
            get { return _members; }
        }

        /// <summary>
        /// Starts at 1, so it is written only when set to another value. Setting 0, for example,
        /// writes 28 00.
        /// </summary>
        private int _publicFlag = (int)1;        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"publicFlag", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)1)]
        public int publicFlag
        {
            get { return _publicFlag; }
            set { _publicFlag = value; }
        }
        /// <summary>
        /// The default is the empty string, so an empty password sends nothing, and an absent tag 6
        /// reads back as "".
        /// </summary>
        private string _password = "";        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string password
        {
            get { return _password; }
            set { _password = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// memberID, playerName and playerID are required and always written. The four optional ints
    /// use -1, 0, 0 and 1 as their defaults.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="TeamMemberInfo")]
    public class TeamMemberInfo : global::ProtoBuf.IExtensible
    {
        public TeamMemberInfo() {}        private int _memberID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"memberID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int memberID
        {
            get { return _memberID; }
            set { _memberID = value; }
        }
        private string _playerName;        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"playerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string playerName
        {
            get { return _playerName; }
            set { _playerName = value; }
        }
        private int _playerID;        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"playerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int playerID
        {
            get { return _playerID; }
            set { _playerID = value; }
        }
        /// <summary>
        /// A new instance reports -1 rather than 0, and -1 is never put on the wire because it
        /// equals the default. Any other negative value would take ten bytes.
        /// </summary>
        private int _shipClass = (int)-1;        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"shipClass", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)-1)]
        public int shipClass
        {
            get { return _shipClass; }
            set { _shipClass = value; }
        }
        private int _battleRating = default(int);        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"battleRating", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleRating
        {
            get { return _battleRating; }
            set { _battleRating = value; }
        }
        /// <summary>
        /// Written only when non-zero, so a status of 0 is indistinguishable from an unset one.
        /// </summary>
        private int _status = default(int);        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// Defaults to 1, so a level of 1 adds no bytes and a missing tag 7 reads back as 1.
        /// </summary>
        private int _playerLv = (int)1;        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"playerLv", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)1)]
        public int playerLv
        {
            get { return _playerLv; }
            set { _playerLv = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    /// <summary>
    /// One required int under tag 1, the same layout as Req_SellShip and Req_RefreshShipStatusInfo.
    /// The bytes for a given dockID are identical across all three, so the message kind has to
    /// travel outside this payload.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name="Req_ChangeShip")]
    public class Req_ChangeShip : global::ProtoBuf.IExtensible
    {
        public Req_ChangeShip() {}        private int _dockID;        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"dockID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int dockID
        {
            get { return _dockID; }
            set { _dockID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }        
    }
}
