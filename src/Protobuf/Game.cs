/*
 * Defines six message classes that serialize small request and reply records in the Protocol
 * Buffers binary format through Google.Protobuf's CodedOutputStream and CodedInputStream. Every
 * class follows one pattern: CalculateSize predicts the exact byte count that WriteTo will emit,
 * WriteTo writes only fields holding non-default values, and MergeFrom(CodedInputStream) reads
 * tags until input ends, assigning known fields and skipping the rest. The static Parser feeds a
 * fresh instance into that MergeFrom path. Login_S2C is the only class that nests another message,
 * UserDataMsg, which it deep-clones, merges recursively and compares by delegation. Equals and
 * GetHashCode work on field values, so two separately parsed messages with the same content
 * compare equal.
 */
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace Protobuf
{
    /// <summary>
    /// Carries a string at field 1, an int32 at field 2 and a string at field 3; both strings
    /// default to empty and reject null, so the size, write and merge paths can test Length without
    /// any null check.
    /// </summary>
    public sealed class Login_C2S : IMessage<Login_C2S>, System.IEquatable<Login_C2S>, IDeepCloneable<Login_C2S>
    {
        /// <summary>
        /// One shared parser per class; its factory lambda creates a new empty instance for every
        /// parse, so parsed results never share state with each other.
        /// </summary>
        private static readonly MessageParser<Login_C2S> _parser = new MessageParser<Login_C2S>(() => new Login_C2S());

        [DebuggerNonUserCode]
        public static MessageParser<Login_C2S> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            // Takes entry 0 of GameReflection.Descriptor's message list; the six classes here use
            // indexes 0 through 5 in the order they appear, and each index must match its own
            // entry for reflection and JSON formatting to see the right field names.
            get { return GameReflection.Descriptor.MessageTypes[0]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            // Explicit interface implementation so code holding only an IMessage reaches the same
            // static descriptor.
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public Login_C2S()
        {
        }

        [DebuggerNonUserCode]
        public Login_C2S(Login_C2S other) : this()
        {
            // Strings are immutable, so copying the references yields an independent copy; with
            // only strings and an int, this copy is already deep.
            username_ = other.username_;
            channel_ = other.channel_;
            sessionKey_ = other.sessionKey_;
        }

        [DebuggerNonUserCode]
        public Login_C2S Clone()
        {
            // Delegates to the copy constructor, which for this class produces a full deep copy
            // because no field holds a mutable object.
            return new Login_C2S(this);
        }

        public const int UsernameFieldNumber = 1;
        /// <summary>
        /// Empty string is the proto3 default and doubles as "absent": an empty Username is left
        /// out by WriteTo and CalculateSize.
        /// </summary>
        private string username_ = "";
        [DebuggerNonUserCode]
        public string Username
        {
            get { return username_; }
            // CheckNotNull throws ArgumentNullException on null, keeping the invariant that
            // username_ is never null.
            set { username_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        public const int ChannelFieldNumber = 2;
        /// <summary>
        /// Zero is both the default and the "not present" value, so a Channel of 0 never reaches
        /// the wire.
        /// </summary>
        private int channel_;
        [DebuggerNonUserCode]
        public int Channel
        {
            get { return channel_; }
            set { channel_ = value; }
        }

        public const int SessionKeyFieldNumber = 3;
        private string sessionKey_ = "";
        [DebuggerNonUserCode]
        public string SessionKey
        {
            get { return sessionKey_; }
            // Same null guard as Username, keeping sessionKey_ non-null for the Length checks
            // below.
            set { sessionKey_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            // The as cast yields null for any other type, which the typed overload turns into
            // false.
            return Equals(other as Login_C2S);
        }

        [DebuggerNonUserCode]
        public bool Equals(Login_C2S other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // C# string != compares by value and ordinally, so two distinct instances holding the
            // same text are equal.
            if (Username != other.Username) return false;
            if (Channel != other.Channel) return false;
            if (SessionKey != other.SessionKey) return false;
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            // Starts at 1 and XORs in the hash of each non-default field; skipping defaults keeps
            // hashes equal for any pair Equals accepts. Example: Username "a" and SessionKey "a"
            // cancel out, leaving 1, the same as an empty message; Equals still tells them apart.
            int hash = 1;
            if (Username.Length != 0) hash ^= Username.GetHashCode();
            if (Channel != 0) hash ^= Channel.GetHashCode();
            if (SessionKey.Length != 0) hash ^= SessionKey.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            // ToDiagnosticString renders the message as JSON text for logs and debugging.
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            // Fields go out in ascending field-number order, and default values are omitted, so an
            // all-default message writes zero bytes.
            if (Username.Length != 0)
            {
                // Tag 10 is (1 << 3) | 2, field 1 with the length-delimited wire type; WriteString
                // then emits a varint byte length followed by the UTF-8 bytes.
                output.WriteRawTag(10);
                output.WriteString(Username);
            }
            if (Channel != 0)
            {
                // Tag 16 is (2 << 3) | 0, field 2 as a varint; a negative Channel is sign-extended
                // and takes ten bytes.
                output.WriteRawTag(16);
                output.WriteInt32(Channel);
            }
            if (SessionKey.Length != 0)
            {
                // Tag 26 is (3 << 3) | 2, field 3, length-delimited like field 1.
                output.WriteRawTag(26);
                output.WriteString(SessionKey);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            // Must mirror WriteTo exactly because callers size buffers from it; each present field
            // adds 1 tag byte plus its encoded value. Example: Username "abc", Channel 5, empty
            // SessionKey gives (1 + 1 + 3) + (1 + 1) = 7.
            int size = 0;
            if (Username.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(Username);
            }
            if (Channel != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Channel);
            }
            if (SessionKey.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(SessionKey);
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(Login_C2S other)
        {
            // A null source makes the merge a no-op rather than an error.
            if (other == null)
            {
                return;
            }
            // Only non-default source fields overwrite, so merging can never clear a field back to
            // empty or zero; assign the property directly for that.
            if (other.Username.Length != 0)
            {
                Username = other.Username;
            }
            if (other.Channel != 0)
            {
                Channel = other.Channel;
            }
            if (other.SessionKey.Length != 0)
            {
                SessionKey = other.SessionKey;
            }
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            // ReadTag returns 0 at the end of input, or at the length limit when this message is
            // nested inside another, which ends the loop.
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        // Unknown tags, including a known field number arriving with another wire
                        // type, are skipped and discarded, so WriteTo will not re-emit them.
                        input.SkipLastField();
                        break;
                    // A repeated occurrence of a field overwrites the earlier value, so the last
                    // one in the stream wins.
                    case 10:
                        Username = input.ReadString();
                        break;
                    case 16:
                        Channel = input.ReadInt32();
                        break;
                    case 26:
                        SessionKey = input.ReadString();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Holds an int32 at field 1 and a nested UserDataMsg at field 2; null marks the nested field
    /// absent on the wire, in Equals and in GetHashCode.
    /// </summary>
    public sealed class Login_S2C : IMessage<Login_S2C>, System.IEquatable<Login_S2C>, IDeepCloneable<Login_S2C>
    {
        private static readonly MessageParser<Login_S2C> _parser = new MessageParser<Login_S2C>(() => new Login_S2C());

        [DebuggerNonUserCode]
        public static MessageParser<Login_S2C> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            get { return GameReflection.Descriptor.MessageTypes[1]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public Login_S2C()
        {
        }

        [DebuggerNonUserCode]
        public Login_S2C(Login_S2C other) : this()
        {
            errorcode_ = other.errorcode_;
            // Clones the nested message so the copy shares no mutable object with the original; a
            // null stays null.
            Userdata = other.userdata_ != null ? other.Userdata.Clone() : null;
        }

        [DebuggerNonUserCode]
        public Login_S2C Clone()
        {
            return new Login_S2C(this);
        }

        public const int ErrorcodeFieldNumber = 1;
        private int errorcode_;
        [DebuggerNonUserCode]
        public int Errorcode
        {
            get { return errorcode_; }
            set { errorcode_ = value; }
        }

        public const int UserdataFieldNumber = 2;
        /// <summary>
        /// Unlike the string fields this may be null; a non-null but empty UserDataMsg is still
        /// written, as tag 18 plus a zero length byte.
        /// </summary>
        private UserDataMsg userdata_;
        [DebuggerNonUserCode]
        public UserDataMsg Userdata
        {
            get { return userdata_; }
            // Assignment stores the given instance itself, so later changes to it show through
            // this message.
            set { userdata_ = value; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as Login_S2C);
        }

        [DebuggerNonUserCode]
        public bool Equals(Login_S2C other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (Errorcode != other.Errorcode) return false;
            // object.Equals handles null on either side before calling UserDataMsg's own Equals,
            // so two absent values are equal and absent never equals present.
            if (!object.Equals(Userdata, other.Userdata)) return false;
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (Errorcode != 0) hash ^= Errorcode.GetHashCode();
            // Delegates to UserDataMsg's hash, keeping this hash consistent with the object.Equals
            // check above.
            if (userdata_ != null) hash ^= Userdata.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (Errorcode != 0)
            {
                // Tag 8 is (1 << 3) | 0, field 1 as a varint.
                output.WriteRawTag(8);
                output.WriteInt32(Errorcode);
            }
            if (userdata_ != null)
            {
                // Tag 18 is (2 << 3) | 2; WriteMessage writes the nested message's byte length
                // first, then its fields.
                output.WriteRawTag(18);
                output.WriteMessage(Userdata);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (Errorcode != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Errorcode);
            }
            if (userdata_ != null)
            {
                // ComputeMessageSize counts the length prefix plus the nested CalculateSize.
                // Example: Errorcode 3 with an empty Userdata gives (1 + 1) + (1 + 1) = 4.
                size += 1 + CodedOutputStream.ComputeMessageSize(Userdata);
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(Login_S2C other)
        {
            if (other == null)
            {
                return;
            }
            if (other.Errorcode != 0)
            {
                Errorcode = other.Errorcode;
            }
            // A present source Userdata is merged into the existing one, created empty if missing,
            // instead of replacing it, so fields set only in the target survive.
            if (other.userdata_ != null)
            {
                if (userdata_ == null)
                {
                    userdata_ = new UserDataMsg();
                }
                Userdata.MergeFrom(other.Userdata);
            }
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        Errorcode = input.ReadInt32();
                        break;
                    case 18:
                        // Same merge rule while parsing: several occurrences of field 2 combine
                        // into one UserDataMsg; ReadMessage reads the length prefix and confines
                        // reading to that many bytes.
                        if (userdata_ == null)
                        {
                            userdata_ = new UserDataMsg();
                        }
                        input.ReadMessage(userdata_);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Carries one int32 at field 1; a value of 0 is indistinguishable from unset, so a Deckid of 0
    /// serializes to an empty message.
    /// </summary>
    public sealed class SetGemDeckId_C2S : IMessage<SetGemDeckId_C2S>, System.IEquatable<SetGemDeckId_C2S>, IDeepCloneable<SetGemDeckId_C2S>
    {
        private static readonly MessageParser<SetGemDeckId_C2S> _parser = new MessageParser<SetGemDeckId_C2S>(() => new SetGemDeckId_C2S());

        [DebuggerNonUserCode]
        public static MessageParser<SetGemDeckId_C2S> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            get { return GameReflection.Descriptor.MessageTypes[2]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public SetGemDeckId_C2S()
        {
        }

        [DebuggerNonUserCode]
        public SetGemDeckId_C2S(SetGemDeckId_C2S other) : this()
        {
            // A single int copy is already a full deep copy.
            deckid_ = other.deckid_;
        }

        [DebuggerNonUserCode]
        public SetGemDeckId_C2S Clone()
        {
            return new SetGemDeckId_C2S(this);
        }

        public const int DeckidFieldNumber = 1;
        private int deckid_;
        [DebuggerNonUserCode]
        public int Deckid
        {
            get { return deckid_; }
            set { deckid_ = value; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as SetGemDeckId_C2S);
        }

        [DebuggerNonUserCode]
        public bool Equals(SetGemDeckId_C2S other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (Deckid != other.Deckid) return false;
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            // A Deckid of 0 leaves the hash at 1, matching an unset message.
            if (Deckid != 0) hash ^= Deckid.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (Deckid != 0)
            {
                // Tag 8 marks field 1 as a varint; Deckid 7 becomes the two bytes 0x08 0x07.
                output.WriteRawTag(8);
                output.WriteInt32(Deckid);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (Deckid != 0)
            {
                // Varint length grows with the value: Deckid 300 needs 2 bytes, so the total is 3.
                size += 1 + CodedOutputStream.ComputeInt32Size(Deckid);
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(SetGemDeckId_C2S other)
        {
            if (other == null)
            {
                return;
            }
            // Zero in the source counts as unset and leaves the current Deckid unchanged.
            if (other.Deckid != 0)
            {
                Deckid = other.Deckid;
            }
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    // Only tag 8 is accepted; field 1 arriving under any other wire type goes to
                    // the default branch and is skipped.
                    case 8:
                        Deckid = input.ReadInt32();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Carries two int32 fields, 1 and 2, handled with the same omit-if-zero rules as the other
    /// integer fields.
    /// </summary>
    public sealed class SetGemDeckId_S2C : IMessage<SetGemDeckId_S2C>, System.IEquatable<SetGemDeckId_S2C>, IDeepCloneable<SetGemDeckId_S2C>
    {
        private static readonly MessageParser<SetGemDeckId_S2C> _parser = new MessageParser<SetGemDeckId_S2C>(() => new SetGemDeckId_S2C());

        [DebuggerNonUserCode]
        public static MessageParser<SetGemDeckId_S2C> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            get { return GameReflection.Descriptor.MessageTypes[3]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public SetGemDeckId_S2C()
        {
        }

        [DebuggerNonUserCode]
        public SetGemDeckId_S2C(SetGemDeckId_S2C other) : this()
        {
            errorcode_ = other.errorcode_;
            deckid_ = other.deckid_;
        }

        [DebuggerNonUserCode]
        public SetGemDeckId_S2C Clone()
        {
            return new SetGemDeckId_S2C(this);
        }

        public const int ErrorcodeFieldNumber = 1;
        private int errorcode_;
        [DebuggerNonUserCode]
        public int Errorcode
        {
            get { return errorcode_; }
            set { errorcode_ = value; }
        }

        public const int DeckidFieldNumber = 2;
        private int deckid_;
        [DebuggerNonUserCode]
        public int Deckid
        {
            get { return deckid_; }
            set { deckid_ = value; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as SetGemDeckId_S2C);
        }

        [DebuggerNonUserCode]
        public bool Equals(SetGemDeckId_S2C other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            // Both fields must match; there is no nested state to compare.
            if (Errorcode != other.Errorcode) return false;
            if (Deckid != other.Deckid) return false;
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            // Int32.GetHashCode returns the value itself, so equal fields cancel: Errorcode 5 and
            // Deckid 5 give 1 ^ 5 = 4, then 4 ^ 5 = 1.
            if (Errorcode != 0) hash ^= Errorcode.GetHashCode();
            if (Deckid != 0) hash ^= Deckid.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (Errorcode != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(Errorcode);
            }
            if (Deckid != 0)
            {
                // Tag 16 is (2 << 3) | 0, field 2 as a varint.
                output.WriteRawTag(16);
                output.WriteInt32(Deckid);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (Errorcode != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Errorcode);
            }
            if (Deckid != 0)
            {
                // Example: Errorcode 0 and Deckid 2 count only the second field, 1 + 1 = 2 bytes.
                size += 1 + CodedOutputStream.ComputeInt32Size(Deckid);
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(SetGemDeckId_S2C other)
        {
            if (other == null)
            {
                return;
            }
            // Each field is merged independently, so a source with only Deckid set keeps the
            // target's Errorcode.
            if (other.Errorcode != 0)
            {
                Errorcode = other.Errorcode;
            }
            if (other.Deckid != 0)
            {
                Deckid = other.Deckid;
            }
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        Errorcode = input.ReadInt32();
                        break;
                    // Tag 16 reads field 2; a repeated occurrence overwrites the earlier value.
                    case 16:
                        Deckid = input.ReadInt32();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Carries three int32 fields numbered 1 to 3, each omitted from the wire when zero.
    /// </summary>
    public sealed class MoveGemDeck_C2S : IMessage<MoveGemDeck_C2S>, System.IEquatable<MoveGemDeck_C2S>, IDeepCloneable<MoveGemDeck_C2S>
    {
        private static readonly MessageParser<MoveGemDeck_C2S> _parser = new MessageParser<MoveGemDeck_C2S>(() => new MoveGemDeck_C2S());

        [DebuggerNonUserCode]
        public static MessageParser<MoveGemDeck_C2S> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            get { return GameReflection.Descriptor.MessageTypes[4]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public MoveGemDeck_C2S()
        {
        }

        [DebuggerNonUserCode]
        public MoveGemDeck_C2S(MoveGemDeck_C2S other) : this()
        {
            // Three int copies make this a full deep copy.
            deckid_ = other.deckid_;
            slotid_ = other.slotid_;
            gemid_ = other.gemid_;
        }

        [DebuggerNonUserCode]
        public MoveGemDeck_C2S Clone()
        {
            return new MoveGemDeck_C2S(this);
        }

        public const int DeckidFieldNumber = 1;
        private int deckid_;
        [DebuggerNonUserCode]
        public int Deckid
        {
            get { return deckid_; }
            set { deckid_ = value; }
        }

        public const int SlotidFieldNumber = 2;
        private int slotid_;
        [DebuggerNonUserCode]
        public int Slotid
        {
            get { return slotid_; }
            set { slotid_ = value; }
        }

        public const int GemidFieldNumber = 3;
        private int gemid_;
        [DebuggerNonUserCode]
        public int Gemid
        {
            get { return gemid_; }
            set { gemid_ = value; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as MoveGemDeck_C2S);
        }

        [DebuggerNonUserCode]
        public bool Equals(MoveGemDeck_C2S other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (Deckid != other.Deckid) return false;
            if (Slotid != other.Slotid) return false;
            if (Gemid != other.Gemid) return false;
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            if (Deckid != 0) hash ^= Deckid.GetHashCode();
            if (Slotid != 0) hash ^= Slotid.GetHashCode();
            // Equal values in different fields cancel under XOR just as in the other classes;
            // Equals still separates such messages.
            if (Gemid != 0) hash ^= Gemid.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (Deckid != 0)
            {
                output.WriteRawTag(8);
                output.WriteInt32(Deckid);
            }
            if (Slotid != 0)
            {
                output.WriteRawTag(16);
                output.WriteInt32(Slotid);
            }
            if (Gemid != 0)
            {
                // Tag 24 is (3 << 3) | 0, field 3 as a varint.
                output.WriteRawTag(24);
                output.WriteInt32(Gemid);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (Deckid != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Deckid);
            }
            if (Slotid != 0)
            {
                size += 1 + CodedOutputStream.ComputeInt32Size(Slotid);
            }
            if (Gemid != 0)
            {
                // Example: Deckid 1, Slotid 2, Gemid 0 gives (1 + 1) + (1 + 1) = 4 bytes, with
                // Gemid left out.
                size += 1 + CodedOutputStream.ComputeInt32Size(Gemid);
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(MoveGemDeck_C2S other)
        {
            if (other == null)
            {
                return;
            }
            // Only non-zero source fields are copied, so a merge cannot set any of the three back
            // to zero.
            if (other.Deckid != 0)
            {
                Deckid = other.Deckid;
            }
            if (other.Slotid != 0)
            {
                Slotid = other.Slotid;
            }
            if (other.Gemid != 0)
            {
                Gemid = other.Gemid;
            }
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    case 8:
                        Deckid = input.ReadInt32();
                        break;
                    case 16:
                        Slotid = input.ReadInt32();
                        break;
                    // Tag 24 reads field 3; other wire types for that field are skipped by the
                    // default branch.
                    case 24:
                        Gemid = input.ReadInt32();
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Carries one int32 at field 1 with the same wire layout as SetGemDeckId_C2S, so identical
    /// bytes parse as either type; the reader's choice of parser decides which.
    /// </summary>
    public sealed class MoveGemDeck_S2C : IMessage<MoveGemDeck_S2C>, System.IEquatable<MoveGemDeck_S2C>, IDeepCloneable<MoveGemDeck_S2C>
    {
        private static readonly MessageParser<MoveGemDeck_S2C> _parser = new MessageParser<MoveGemDeck_S2C>(() => new MoveGemDeck_S2C());

        [DebuggerNonUserCode]
        public static MessageParser<MoveGemDeck_S2C> Parser { get { return _parser; } }

        [DebuggerNonUserCode]
        public static MessageDescriptor Descriptor
        {
            get { return GameReflection.Descriptor.MessageTypes[5]; }
        }

        [DebuggerNonUserCode]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        public MoveGemDeck_S2C()
        {
        }

        [DebuggerNonUserCode]
        public MoveGemDeck_S2C(MoveGemDeck_S2C other) : this()
        {
            // A single int copy is a full deep copy.
            errorcode_ = other.errorcode_;
        }

        [DebuggerNonUserCode]
        public MoveGemDeck_S2C Clone()
        {
            return new MoveGemDeck_S2C(this);
        }

        public const int ErrorcodeFieldNumber = 1;
        private int errorcode_;
        [DebuggerNonUserCode]
        public int Errorcode
        {
            get { return errorcode_; }
            set { errorcode_ = value; }
        }

        [DebuggerNonUserCode]
        public override bool Equals(object other)
        {
            return Equals(other as MoveGemDeck_S2C);
        }

        [DebuggerNonUserCode]
        public bool Equals(MoveGemDeck_S2C other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (Errorcode != other.Errorcode) return false;
            return true;
        }

        [DebuggerNonUserCode]
        public override int GetHashCode()
        {
            int hash = 1;
            // An Errorcode of 0 leaves the hash at 1, the same as an unset message.
            if (Errorcode != 0) hash ^= Errorcode.GetHashCode();
            return hash;
        }

        [DebuggerNonUserCode]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        public void WriteTo(CodedOutputStream output)
        {
            if (Errorcode != 0)
            {
                // Field 1 as a varint, written only when Errorcode is non-zero.
                output.WriteRawTag(8);
                output.WriteInt32(Errorcode);
            }
        }

        [DebuggerNonUserCode]
        public int CalculateSize()
        {
            int size = 0;
            if (Errorcode != 0)
            {
                // A negative Errorcode is sign-extended to ten varint bytes, so the total becomes
                // 1 + 10 = 11.
                size += 1 + CodedOutputStream.ComputeInt32Size(Errorcode);
            }
            return size;
        }

        [DebuggerNonUserCode]
        public void MergeFrom(MoveGemDeck_S2C other)
        {
            if (other == null)
            {
                return;
            }
            // Zero in the source is treated as unset and leaves the current Errorcode in place.
            if (other.Errorcode != 0)
            {
                Errorcode = other.Errorcode;
            }
        }

        [DebuggerNonUserCode]
        public void MergeFrom(CodedInputStream input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                switch (tag)
                {
                    default:
                        input.SkipLastField();
                        break;
                    // Tag 8 reads field 1; if it occurs more than once, the last value wins.
                    case 8:
                        Errorcode = input.ReadInt32();
                        break;
                }
            }
        }
    }
}
