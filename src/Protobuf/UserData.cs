/*
 * Defines two protocol buffer message types, a player record and a friend entry, each able to
 * copy, compare, hash, size, serialize and deserialize itself with the Google.Protobuf runtime.
 * Data leaves through WriteTo, which writes a field with a fixed tag only when the field differs
 * from its default. Data comes back through MergeFrom(CodedInputStream), which switches on the
 * same tag values. CalculateSize must count exactly the bytes WriteTo emits. Each type's static
 * Parser builds an empty instance and fills it through MergeFrom, and both types parse their gem
 * lists with GemMsg's parser.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protobuf {
#region Messages
/// <summary>
/// Player record with eighteen numbered fields. Scalar values follow proto3 rules, where zero, the
/// empty string and false mean absent and are never written, and the five list fields are appended
/// to on every merge.
/// </summary>
public sealed class UserDataMsg : pb::IMessage<UserDataMsg> {
  private static readonly pb::MessageParser<UserDataMsg> _parser 
    = new pb::MessageParser<UserDataMsg>(() => new UserDataMsg());
  public static pb::MessageParser<UserDataMsg> Parser { get { return _parser; } }

  /// <summary>
  /// Index 1 selects the second message type listed in CommonReflection's file descriptor. The
  /// index must match the declaration order there, or reflection and diagnostic JSON will describe
  /// the wrong message.
  /// </summary>
  public static pbr::MessageDescriptor Descriptor {
    get { return CommonReflection.Descriptor.MessageTypes[1]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserDataMsg() {
  }

  /// <summary>
  /// Clone uses this copy constructor. Numbers and strings are copied directly because strings are
  /// immutable, but each RepeatedField is cloned, so the copy gets its own lists and adding to one
  /// message's lists leaves the other unchanged.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserDataMsg(UserDataMsg other) : this() {
    username_ = other.username_;
    nickname_ = other.nickname_;
    headimg_ = other.headimg_;
    singature_ = other.singature_;
    level_ = other.level_;
    exp_ = other.exp_;
    money_ = other.money_;
    gold_ = other.gold_;
    gems_ = other.gems_.Clone();
    gemdeck1_ = other.gemdeck1_.Clone();
    gemdeck2_ = other.gemdeck2_.Clone();
    gemdeck3_ = other.gemdeck3_.Clone();
    deckid_ = other.deckid_;
    acceptfriend_ = other.acceptfriend_;
    namedchanged_ = other.namedchanged_;
    areaexp_ = other.areaexp_;
    areaboxes_ = other.areaboxes_.Clone();
    donate_ = other.donate_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public UserDataMsg Clone() {
    return new UserDataMsg(this);
  }

  private string username_ = "";
  public string Username {
    get { return username_; }
    set {
      // Null is rejected with an ArgumentNullException. That keeps every string field non-null, so
      // WriteTo, CalculateSize and GetHashCode can read Length without a null check; the empty
      // string stands for the unset value.
      username_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  private string nickname_ = "";
  public string Nickname {
    get { return nickname_; }
    set {
      nickname_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>
  /// The tag for a field is its number shifted left three bits plus the wire type. Username (1,
  /// length-delimited type 2) becomes 10, and Headimg (3, varint type 0) becomes 24.
  /// </summary>
  public const int UsernameFieldNumber = 1;
  public const int NicknameFieldNumber = 2;
  public const int HeadimgFieldNumber = 3;
  private int headimg_;
  public int Headimg {
    get { return headimg_; }
    set {
      headimg_ = value;
    }
  }

  private string singature_ = "";
  public string Singature {
    get { return singature_; }
    set {
      singature_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int SingatureFieldNumber = 4;
  public const int LevelFieldNumber = 5;
  private int level_;
  public int Level {
    get { return level_; }
    set {
      level_ = value;
    }
  }

  public const int ExpFieldNumber = 6;
  private int exp_;
  public int Exp {
    get { return exp_; }
    set {
      exp_ = value;
    }
  }

  public const int MoneyFieldNumber = 7;
  private int money_;
  public int Money {
    get { return money_; }
    set {
      money_ = value;
    }
  }

  public const int GoldFieldNumber = 8;
  private int gold_;
  public int Gold {
    get { return gold_; }
    set {
      gold_ = value;
    }
  }

  public const int GemsFieldNumber = 9;
  /// <summary>
  /// Codec tag 74 is field 9 with wire type 2, so each gem is written as its own length-prefixed
  /// entry, and the tag is repeated before every entry.
  /// </summary>
  private static readonly pb::FieldCodec<GemMsg> _repeated_gems_codec
      = pb::FieldCodec.ForMessage(74, global::Protobuf.GemMsg.Parser);
  private readonly pbc::RepeatedField<GemMsg> gems_ = new pbc::RepeatedField<GemMsg>();
  public pbc::RepeatedField<GemMsg> Gems {
    get { return gems_; }
  }

  public const int Gemdeck1FieldNumber = 10;
  /// <summary>
  /// Tag 82 is field 10 with wire type 2, so this list is written packed: one tag and one length,
  /// followed by all the varints. An empty list writes nothing.
  /// </summary>
  private static readonly pb::FieldCodec<int> _repeated_gemdeck1_codec
      = pb::FieldCodec.ForInt32(82);
  private readonly pbc::RepeatedField<int> gemdeck1_ = new pbc::RepeatedField<int>();
  public pbc::RepeatedField<int> Gemdeck1 {
    get { return gemdeck1_; }
  }

  public const int Gemdeck2FieldNumber = 11;
  private static readonly pb::FieldCodec<int> _repeated_gemdeck2_codec
      = pb::FieldCodec.ForInt32(90);
  private readonly pbc::RepeatedField<int> gemdeck2_ = new pbc::RepeatedField<int>();
  public pbc::RepeatedField<int> Gemdeck2 {
    get { return gemdeck2_; }
  }

  public const int Gemdeck3FieldNumber = 12;
  private static readonly pb::FieldCodec<int> _repeated_gemdeck3_codec
      = pb::FieldCodec.ForInt32(98);
  private readonly pbc::RepeatedField<int> gemdeck3_ = new pbc::RepeatedField<int>();
  public pbc::RepeatedField<int> Gemdeck3 {
    get { return gemdeck3_; }
  }

  public const int DeckidFieldNumber = 13;
  private int deckid_;
  public int Deckid {
    get { return deckid_; }
    set {
      deckid_ = value;
    }
  }

  public const int AcceptfriendFieldNumber = 14;
  private bool acceptfriend_;
  public bool Acceptfriend {
    get { return acceptfriend_; }
    set {
      acceptfriend_ = value;
    }
  }

  public const int NamedchangedFieldNumber = 15;
  private bool namedchanged_;
  public bool Namedchanged {
    get { return namedchanged_; }
    set {
      namedchanged_ = value;
    }
  }

  public const int AreaexpFieldNumber = 16;
  private int areaexp_;
  public int Areaexp {
    get { return areaexp_; }
    set {
      areaexp_ = value;
    }
  }

  public const int AreaboxesFieldNumber = 17;
  /// <summary>
  /// Tag 138 is field 17 with wire type 2. Because the value is above 127, the tag takes two varint
  /// bytes on the wire.
  /// </summary>
  private static readonly pb::FieldCodec<global::Protobuf.ArenaBoxMsg> _repeated_areaboxes_codec
      = pb::FieldCodec.ForMessage(138, global::Protobuf.ArenaBoxMsg.Parser);
  private readonly pbc::RepeatedField<global::Protobuf.ArenaBoxMsg> areaboxes_ = new pbc::RepeatedField<global::Protobuf.ArenaBoxMsg>();
  public pbc::RepeatedField<global::Protobuf.ArenaBoxMsg> Areaboxes {
    get { return areaboxes_; }
  }

  public const int DonateFieldNumber = 18;
  private int donate_;
  public int Donate {
    get { return donate_; }
    set {
      donate_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    // Any argument that is not a UserDataMsg becomes null through the as cast, so the typed
    // overload returns false for it.
    return Equals(other as UserDataMsg);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(UserDataMsg other) {
    // Null never equals an instance. The reference check lets a message compared with itself skip
    // the field-by-field walk.
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Username != other.Username) return false;
    if (Nickname != other.Nickname) return false;
    if (Headimg != other.Headimg) return false;
    if (Singature != other.Singature) return false;
    if (Level != other.Level) return false;
    if (Exp != other.Exp) return false;
    if (Money != other.Money) return false;
    if (Gold != other.Gold) return false;
    // RepeatedField equality compares counts and then the elements in order, so the same gems in a
    // different order make the messages unequal.
    if(!gems_.Equals(other.gems_)) return false;
    if(!gemdeck1_.Equals(other.gemdeck1_)) return false;
    if(!gemdeck2_.Equals(other.gemdeck2_)) return false;
    if(!gemdeck3_.Equals(other.gemdeck3_)) return false;
    if (Deckid != other.Deckid) return false;
    if (Acceptfriend != other.Acceptfriend) return false;
    if (Namedchanged != other.Namedchanged) return false;
    if (Areaexp != other.Areaexp) return false;
    if(!areaboxes_.Equals(other.areaboxes_)) return false;
    if (Donate != other.Donate) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    // Starts at 1 and XORs in the hash of every non-default scalar and of every list. Fields at
    // their default contribute nothing, and equal messages still get equal hashes. Example: with
    // only Level 3 and Gold 5 set, the scalars give 1 ^ 3 ^ 5 = 7, and then the list hashes are
    // mixed in.
    int hash = 1;
    if (Username.Length != 0) hash ^= Username.GetHashCode();
    if (Nickname.Length != 0) hash ^= Nickname.GetHashCode();
    if (Headimg != 0) hash ^= Headimg.GetHashCode();
    if (Singature.Length != 0) hash ^= Singature.GetHashCode();
    if (Level != 0) hash ^= Level.GetHashCode();
    if (Exp != 0) hash ^= Exp.GetHashCode();
    if (Money != 0) hash ^= Money.GetHashCode();
    if (Gold != 0) hash ^= Gold.GetHashCode();
    hash ^= gems_.GetHashCode();
    hash ^= gemdeck1_.GetHashCode();
    hash ^= gemdeck2_.GetHashCode();
    hash ^= gemdeck3_.GetHashCode();
    if (Deckid != 0) hash ^= Deckid.GetHashCode();
    if (Acceptfriend != false) hash ^= Acceptfriend.GetHashCode();
    if (Namedchanged != false) hash ^= Namedchanged.GetHashCode();
    if (Areaexp != 0) hash ^= Areaexp.GetHashCode();
    hash ^= areaboxes_.GetHashCode();
    if (Donate != 0) hash ^= Donate.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    // Renders the message as JSON for logs and debugging, using the descriptor to name the fields.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    // Fields go out in field-number order and only when non-default, with the tag always before
    // the value. A freshly constructed message therefore serializes to zero bytes.
    if (Username.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(Username);
    }
    if (Nickname.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(Nickname);
    }
    if (Headimg != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(Headimg);
    }
    if (Singature.Length != 0) {
      output.WriteRawTag(34);
      output.WriteString(Singature);
    }
    if (Level != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(Level);
    }
    if (Exp != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(Exp);
    }
    if (Money != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(Money);
    }
    if (Gold != 0) {
      output.WriteRawTag(64);
      output.WriteInt32(Gold);
    }
    // Repeated fields write through their codecs, which supply the tag, and an empty list emits
    // nothing. The gemdeck lists come out packed because their codec tags carry wire type 2.
    gems_.WriteTo(output, _repeated_gems_codec);
    gemdeck1_.WriteTo(output, _repeated_gemdeck1_codec);
    gemdeck2_.WriteTo(output, _repeated_gemdeck2_codec);
    gemdeck3_.WriteTo(output, _repeated_gemdeck3_codec);
    if (Deckid != 0) {
      output.WriteRawTag(104);
      output.WriteInt32(Deckid);
    }
    if (Acceptfriend != false) {
      output.WriteRawTag(112);
      output.WriteBool(Acceptfriend);
    }
    if (Namedchanged != false) {
      output.WriteRawTag(120);
      output.WriteBool(Namedchanged);
    }
    if (Areaexp != 0) {
      // Field 16 gives tag 128, which needs two varint bytes: 128 (zero low bits plus the
      // continuation bit) and then 1. This is why the raw tag takes two arguments and
      // CalculateSize adds 2 for this field.
      output.WriteRawTag(128, 1);
      output.WriteInt32(Areaexp);
    }
    areaboxes_.WriteTo(output, _repeated_areaboxes_codec);
    if (Donate != 0) {
      // Field 18 uses the same two-byte form: tag 144 is encoded as 144 (low seven bits 16 plus
      // the continuation bit) followed by 1.
      output.WriteRawTag(144, 1);
      output.WriteInt32(Donate);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    // The total must match WriteTo byte for byte, because the runtime uses it to size buffers and
    // the length prefixes of nested messages.
    int size = 0;
    if (Username.Length != 0) {
      // Adds one tag byte plus the string's length prefix and UTF-8 bytes. For a Username of "abc"
      // this adds 1 + (1 + 3) = 5.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Username);
    }
    if (Nickname.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Nickname);
    }
    if (Headimg != 0) {
      // Int32 values are varints. Headimg 5 adds 1 + 1 = 2 bytes and 300 adds 1 + 2 = 3, while any
      // negative value is sign-extended to ten bytes and adds 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Headimg);
    }
    if (Singature.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Singature);
    }
    if (Level != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
    }
    if (Exp != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Exp);
    }
    if (Money != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Money);
    }
    if (Gold != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Gold);
    }
    // List sizes come from the codecs and include their own tags and length prefixes. Empty lists
    // add 0.
    size += gems_.CalculateSize(_repeated_gems_codec);
    size += gemdeck1_.CalculateSize(_repeated_gemdeck1_codec);
    size += gemdeck2_.CalculateSize(_repeated_gemdeck2_codec);
    size += gemdeck3_.CalculateSize(_repeated_gemdeck3_codec);
    if (Deckid != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Deckid);
    }
    if (Acceptfriend != false) {
      // A bool is a one-byte varint after a one-byte tag, and only true reaches this line.
      size += 1 + 1;
    }
    if (Namedchanged != false) {
      size += 1 + 1;
    }
    if (Areaexp != 0) {
      // Two tag bytes are counted because field 16's tag is 128, as in WriteTo.
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(Areaexp);
    }
    size += areaboxes_.CalculateSize(_repeated_areaboxes_codec);
    if (Donate != 0) {
      size += 2 + pb::CodedOutputStream.ComputeInt32Size(Donate);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(UserDataMsg other) {
    // A null source is ignored rather than thrown.
    if (other == null) {
      return;
    }
    // Only non-default values overwrite this message, so a merge can never reset a field to empty,
    // zero or false. Merging a source whose Level is 0 leaves the current Level unchanged.
    if (other.Username.Length != 0) {
      Username = other.Username;
    }
    if (other.Nickname.Length != 0) {
      Nickname = other.Nickname;
    }
    if (other.Headimg != 0) {
      Headimg = other.Headimg;
    }
    if (other.Singature.Length != 0) {
      Singature = other.Singature;
    }
    if (other.Level != 0) {
      Level = other.Level;
    }
    if (other.Exp != 0) {
      Exp = other.Exp;
    }
    if (other.Money != 0) {
      Money = other.Money;
    }
    if (other.Gold != 0) {
      Gold = other.Gold;
    }
    // Lists are appended, not replaced. Merging a source with two gems into a target with three
    // leaves five, and duplicates are kept.
    gems_.Add(other.gems_);
    gemdeck1_.Add(other.gemdeck1_);
    gemdeck2_.Add(other.gemdeck2_);
    gemdeck3_.Add(other.gemdeck3_);
    if (other.Deckid != 0) {
      Deckid = other.Deckid;
    }
    if (other.Acceptfriend != false) {
      Acceptfriend = other.Acceptfriend;
    }
    if (other.Namedchanged != false) {
      Namedchanged = other.Namedchanged;
    }
    if (other.Areaexp != 0) {
      Areaexp = other.Areaexp;
    }
    areaboxes_.Add(other.areaboxes_);
    if (other.Donate != 0) {
      Donate = other.Donate;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of input, which ends the loop. A scalar field seen twice keeps
    // the last value read, while list entries accumulate across occurrences.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unknown tags are skipped and not stored, so they are absent if this message is
          // serialized again. This includes known field numbers arriving with an unexpected wire
          // type, such as field 3 as tag 26.
          input.SkipLastField();
          break;
        case 10: {
          Username = input.ReadString();
          break;
        }
        case 18: {
          Nickname = input.ReadString();
          break;
        }
        case 24: {
          Headimg = input.ReadInt32();
          break;
        }
        case 34: {
          Singature = input.ReadString();
          break;
        }
        case 40: {
          Level = input.ReadInt32();
          break;
        }
        case 48: {
          Exp = input.ReadInt32();
          break;
        }
        case 56: {
          Money = input.ReadInt32();
          break;
        }
        case 64: {
          Gold = input.ReadInt32();
          break;
        }
        case 74: {
          gems_.AddEntriesFrom(input, _repeated_gems_codec);
          break;
        }
        // Both encodings of field 10 are accepted: 82 for a packed length-delimited run and 80 for
        // a single unpacked varint. AddEntriesFrom reads either form into the same list.
        case 82:
        case 80: {
          gemdeck1_.AddEntriesFrom(input, _repeated_gemdeck1_codec);
          break;
        }
        case 90:
        case 88: {
          gemdeck2_.AddEntriesFrom(input, _repeated_gemdeck2_codec);
          break;
        }
        case 98:
        case 96: {
          gemdeck3_.AddEntriesFrom(input, _repeated_gemdeck3_codec);
          break;
        }
        case 104: {
          Deckid = input.ReadInt32();
          break;
        }
        case 112: {
          Acceptfriend = input.ReadBool();
          break;
        }
        case 120: {
          Namedchanged = input.ReadBool();
          break;
        }
        // ReadTag returns the whole decoded varint, so field 16's two-byte tag arrives as the
        // single value 128.
        case 128: {
          Areaexp = input.ReadInt32();
          break;
        }
        // Each occurrence of tag 138 holds one length-prefixed box message, which ArenaBoxMsg's
        // parser reads and which is then appended.
        case 138: {
          areaboxes_.AddEntriesFrom(input, _repeated_areaboxes_codec);
          break;
        }
        case 144: {
          Donate = input.ReadInt32();
          break;
        }
      }
    }
  }
}

/// <summary>
/// Friend list entry with eight fields and one gem list, serialized with the same default-skipping
/// rules as UserDataMsg.
/// </summary>
public sealed class FriendMsg : pb::IMessage<FriendMsg> {
  private static readonly pb::MessageParser<FriendMsg> _parser 
    = new pb::MessageParser<FriendMsg>(() => new FriendMsg());
  public static pb::MessageParser<FriendMsg> Parser { get { return _parser; } }

  public static pbr::MessageDescriptor Descriptor {
    // Index 2 is the third message type in CommonReflection's descriptor, directly after the one
    // UserDataMsg uses.
    get { return CommonReflection.Descriptor.MessageTypes[2]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FriendMsg() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FriendMsg(FriendMsg other) : this() {
    username_ = other.username_;
    nickname_ = other.nickname_;
    headimg_ = other.headimg_;
    level_ = other.level_;
    rank_ = other.rank_;
    areaexp_ = other.areaexp_;
    online_ = other.online_;
    // Only the gem list is cloned; the other fields are values or immutable strings.
    gemdeck_ = other.gemdeck_.Clone();
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public FriendMsg Clone() {
    return new FriendMsg(this);
  }

  private string username_ = "";
  public string Username {
    get { return username_; }
    set {
      username_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  private string nickname_ = "";
  public string Nickname {
    get { return nickname_; }
    set {
      nickname_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  public const int UsernameFieldNumber = 1;
  public const int NicknameFieldNumber = 2;
  public const int HeadimgFieldNumber = 3;
  private int headimg_;
  public int Headimg {
    get { return headimg_; }
    set {
      headimg_ = value;
    }
  }

  /// <summary>
  /// Field numbers here skip 4, so Level keeps tag 40 as in UserDataMsg, but Rank, Areaexp and
  /// Online take numbers 6 to 8, which UserDataMsg gives to other fields. Parsing one message's
  /// bytes as the other would therefore put values under different names, for example Exp into
  /// Rank.
  /// </summary>
  public const int LevelFieldNumber = 5;
  private int level_;
  public int Level {
    get { return level_; }
    set {
      level_ = value;
    }
  }

  public const int RankFieldNumber = 6;
  private int rank_;
  public int Rank {
    get { return rank_; }
    set {
      rank_ = value;
    }
  }

  public const int AreaexpFieldNumber = 7;
  private int areaexp_;
  public int Areaexp {
    get { return areaexp_; }
    set {
      areaexp_ = value;
    }
  }

  public const int OnlineFieldNumber = 8;
  private bool online_;
  public bool Online {
    get { return online_; }
    set {
      online_ = value;
    }
  }

  public const int GemdeckFieldNumber = 9;
  /// <summary>
  /// Uses the same tag 74 as UserDataMsg's gem list: field 9, length-delimited, with one entry per
  /// gem.
  /// </summary>
  private static readonly pb::FieldCodec<GemMsg> _repeated_gemdeck_codec
      = pb::FieldCodec.ForMessage(74, global::Protobuf.GemMsg.Parser);
  private readonly pbc::RepeatedField<GemMsg> gemdeck_ = new pbc::RepeatedField<GemMsg>();
  public pbc::RepeatedField<GemMsg> Gemdeck {
    get { return gemdeck_; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override bool Equals(object other) {
    return Equals(other as FriendMsg);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public bool Equals(FriendMsg other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Username != other.Username) return false;
    if (Nickname != other.Nickname) return false;
    if (Headimg != other.Headimg) return false;
    if (Level != other.Level) return false;
    if (Rank != other.Rank) return false;
    if (Areaexp != other.Areaexp) return false;
    if (Online != other.Online) return false;
    if(!gemdeck_.Equals(other.gemdeck_)) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override int GetHashCode() {
    int hash = 1;
    if (Username.Length != 0) hash ^= Username.GetHashCode();
    if (Nickname.Length != 0) hash ^= Nickname.GetHashCode();
    if (Headimg != 0) hash ^= Headimg.GetHashCode();
    if (Level != 0) hash ^= Level.GetHashCode();
    if (Rank != 0) hash ^= Rank.GetHashCode();
    if (Areaexp != 0) hash ^= Areaexp.GetHashCode();
    if (Online != false) hash ^= Online.GetHashCode();
    hash ^= gemdeck_.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  /// <summary>
  /// Follows the same rule as UserDataMsg.WriteTo: defaults are skipped and fields go out in number
  /// order. Every tag here fits in one byte because the highest field number is 9.
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Username.Length != 0) {
      output.WriteRawTag(10);
      output.WriteString(Username);
    }
    if (Nickname.Length != 0) {
      output.WriteRawTag(18);
      output.WriteString(Nickname);
    }
    if (Headimg != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(Headimg);
    }
    if (Level != 0) {
      output.WriteRawTag(40);
      output.WriteInt32(Level);
    }
    if (Rank != 0) {
      output.WriteRawTag(48);
      output.WriteInt32(Rank);
    }
    if (Areaexp != 0) {
      output.WriteRawTag(56);
      output.WriteInt32(Areaexp);
    }
    if (Online != false) {
      output.WriteRawTag(64);
      output.WriteBool(Online);
    }
    gemdeck_.WriteTo(output, _repeated_gemdeck_codec);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public int CalculateSize() {
    int size = 0;
    if (Username.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Username);
    }
    if (Nickname.Length != 0) {
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Nickname);
    }
    if (Headimg != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Headimg);
    }
    if (Level != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Level);
    }
    if (Rank != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Rank);
    }
    if (Areaexp != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Areaexp);
    }
    if (Online != false) {
      // Online adds a one-byte tag and a one-byte value only when it is true.
      size += 1 + 1;
    }
    size += gemdeck_.CalculateSize(_repeated_gemdeck_codec);
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(FriendMsg other) {
    if (other == null) {
      return;
    }
    if (other.Username.Length != 0) {
      Username = other.Username;
    }
    if (other.Nickname.Length != 0) {
      Nickname = other.Nickname;
    }
    if (other.Headimg != 0) {
      Headimg = other.Headimg;
    }
    if (other.Level != 0) {
      Level = other.Level;
    }
    if (other.Rank != 0) {
      Rank = other.Rank;
    }
    if (other.Areaexp != 0) {
      Areaexp = other.Areaexp;
    }
    if (other.Online != false) {
      Online = other.Online;
    }
    // Gems are appended to the existing list, so repeated merges grow it.
    gemdeck_.Add(other.gemdeck_);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 10: {
          Username = input.ReadString();
          break;
        }
        case 18: {
          Nickname = input.ReadString();
          break;
        }
        case 24: {
          Headimg = input.ReadInt32();
          break;
        }
        case 40: {
          Level = input.ReadInt32();
          break;
        }
        case 48: {
          Rank = input.ReadInt32();
          break;
        }
        case 56: {
          Areaexp = input.ReadInt32();
          break;
        }
        case 64: {
          Online = input.ReadBool();
          break;
        }
        // Each tag 74 carries one gem message, which GemMsg's parser reads and which is appended
        // to gemdeck_.
        case 74: {
          gemdeck_.AddEntriesFrom(input, _repeated_gemdeck_codec);
          break;
        }
      }
    }
  }
}
#endregion
}
