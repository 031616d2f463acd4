/*
 * Defines five protocol buffer message classes: a paged chat request and its reply, a send-chat
 * request and its reply, and a donate request that carries a message id. Each class writes itself
 * with WriteTo, and CalculateSize gives the byte count that WriteTo must match. Each class is read
 * through its static Parser, which builds an empty instance and fills it through
 * MergeFrom(CodedInputStream). Scalar fields that are zero or empty are left off the wire, so a
 * reader sees them as their defaults. The two reply classes carry FamilyChatMsg values, as a list
 * or as one nested message, and leave the parsing and copying of those values to that type.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protobuf {
#region Messages
/// <summary>
/// c->s 拉取公会聊天数据(倒序)
/// </summary>
public sealed class FamilyGetChat_C2S : pb::IMessage<FamilyGetChat_C2S> {
  /// <summary>
  /// The parser's factory creates a new empty message for each parse, and the parse then fills it
  /// through MergeFrom(CodedInputStream).
  /// </summary>
  private static readonly pb::MessageParser<FamilyGetChat_C2S> _parser = new pb::MessageParser<FamilyGetChat_C2S>(() => new FamilyGetChat_C2S());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<FamilyGetChat_C2S> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    // Index 59 must match this message's position in GameReflection's descriptor list. The classes
    // below use 60 through 63 in order, so these indices must move if that list is reordered.
    get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[59]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyGetChat_C2S() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyGetChat_C2S(FamilyGetChat_C2S other) : this() {
    // Both fields are plain ints, so copying them gives a fully independent copy.
    start_ = other.start_;
    limit_ = other.limit_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyGetChat_C2S Clone() {
    // Clone works through the copy constructor, so the constructor must list every field.
    return new FamilyGetChat_C2S(this);
  }

  /// <summary>Field number for the "start" field.</summary>
  public const int StartFieldNumber = 1;
  /// <summary>
  /// Zero counts as unset: WriteTo, CalculateSize, GetHashCode and MergeFrom all treat a zero start
  /// as absent.
  /// </summary>
  private int start_;
  /// <summary>
  ///开始下标
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Start {
    get { return start_; }
    set {
      start_ = value;
    }
  }

  /// <summary>Field number for the "limit" field.</summary>
  public const int LimitFieldNumber = 2;
  private int limit_;
  /// <summary>
  ///条数
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Limit {
    get { return limit_; }
    set {
      limit_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    // The `as` cast turns an object of any other type into null, which the typed overload reports
    // as unequal.
    return Equals(other as FamilyGetChat_C2S);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(FamilyGetChat_C2S other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Equality compares field values, not references. Two separately parsed requests with the same
    // start and limit are equal.
    if (Start != other.Start) return false;
    if (Limit != other.Limit) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    // Only nonzero fields are mixed into a hash that starts at 1. A request with both fields zero
    // hashes to 1 and also serializes to zero bytes.
    if (Start != 0) hash ^= Start.GetHashCode();
    if (Limit != 0) hash ^= Limit.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    // Produces diagnostic JSON of the field values for logging. It is not the wire format.
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    // Tag 8 is field 1 with wire type 0 (varint): (1 << 3) | 0. A zero start writes nothing, so an
    // all-default request encodes as an empty byte sequence.
    if (Start != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Start);
    }
    if (Limit != 0) {
      // Tag 16 is field 2 as a varint: (2 << 3) | 0.
      output.WriteRawTag(16);
      output.WriteInt32(Limit);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Start != 0) {
      // One tag byte plus the varint length. Start = 5 gives 1 + 1 = 2 and Start = 300 gives 1 + 2
      // = 3. A negative value takes the full 10-byte varint, giving 11.
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Start);
    }
    if (Limit != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Limit);
    }
    // Must agree byte for byte with WriteTo, because the protobuf library sizes its output buffer
    // from this result before writing.
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(FamilyGetChat_C2S other) {
    if (other == null) {
      return;
    }
    // A zero in the source looks the same as an unset field. Merging can therefore overwrite a
    // field with a nonzero value but can never reset it to zero.
    if (other.Start != 0) {
      Start = other.Start;
    }
    if (other.Limit != 0) {
      Limit = other.Limit;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    // ReadTag returns 0 at the end of the input or of the current length limit, which ends the
    // loop. If a field's tag appears more than once, the last value read wins.
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          // Unrecognized tags are skipped rather than rejected, so input that carries extra fields
          // still parses.
          input.SkipLastField();
          break;
        case 8: {
          Start = input.ReadInt32();
          break;
        }
        case 16: {
          Limit = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// s->c
/// </summary>
public sealed class FamilyGetChat_S2C : pb::IMessage<FamilyGetChat_S2C> {
  private static readonly pb::MessageParser<FamilyGetChat_S2C> _parser = new pb::MessageParser<FamilyGetChat_S2C>(() => new FamilyGetChat_S2C());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<FamilyGetChat_S2C> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[60]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyGetChat_S2C() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyGetChat_S2C(FamilyGetChat_S2C other) : this() {
    errorcode_ = other.errorcode_;
    // The list is cloned, not shared. RepeatedField.Clone deep-clones message elements, so editing
    // a copy's chat entries leaves the source untouched.
    messages_ = other.messages_.Clone();
    total_ = other.total_;
    onlineCount_ = other.onlineCount_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyGetChat_S2C Clone() {
    return new FamilyGetChat_S2C(this);
  }

  /// <summary>Field number for the "errorcode" field.</summary>
  public const int ErrorcodeFieldNumber = 1;
  private int errorcode_;
  /// <summary>
  ///错误码
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Errorcode {
    get { return errorcode_; }
    set {
      errorcode_ = value;
    }
  }

  /// <summary>Field number for the "messages" field.</summary>
  public const int MessagesFieldNumber = 2;
  /// <summary>
  /// This codec uses tag 18, which is field 2 with wire type 2 (length-delimited). Each chat
  /// message is written as its own tag, length and body.
  /// </summary>
  private static readonly pb::FieldCodec<global::Protobuf.FamilyChatMsg> _repeated_messages_codec
      = pb::FieldCodec.ForMessage(18, global::Protobuf.FamilyChatMsg.Parser);
  /// <summary>
  /// The list is readonly and has no setter, so callers add or clear entries on the existing list
  /// instead of replacing it. It is never null.
  /// </summary>
  private readonly pbc::RepeatedField<global::Protobuf.FamilyChatMsg> messages_ = new pbc::RepeatedField<global::Protobuf.FamilyChatMsg>();
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public pbc::RepeatedField<global::Protobuf.FamilyChatMsg> Messages {
    get { return messages_; }
  }

  /// <summary>Field number for the "total" field.</summary>
  public const int TotalFieldNumber = 3;
  private int total_;
  /// <summary>
  ///公屏上所有聊天数量总数
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Total {
    get { return total_; }
    set {
      total_ = value;
    }
  }

  /// <summary>Field number for the "online_count" field.</summary>
  public const int OnlineCountFieldNumber = 4;
  private int onlineCount_;
  /// <summary>
  ///在线成员数量
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int OnlineCount {
    get { return onlineCount_; }
    set {
      onlineCount_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as FamilyGetChat_S2C);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(FamilyGetChat_S2C other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    // Fields are compared in declaration order, and the comparison returns at the first
    // difference.
    if (Errorcode != other.Errorcode) return false;
    // RepeatedField equality compares element by element in order, so the same messages in a
    // different order are unequal.
    if(!messages_.Equals(other.messages_)) return false;
    if (Total != other.Total) return false;
    if (OnlineCount != other.OnlineCount) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (Errorcode != 0) hash ^= Errorcode.GetHashCode();
    // The list's hash is mixed in even when the list is empty, unlike the scalar fields, which
    // count only when nonzero.
    hash ^= messages_.GetHashCode();
    if (Total != 0) hash ^= Total.GetHashCode();
    if (OnlineCount != 0) hash ^= OnlineCount.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Errorcode != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Errorcode);
    }
    // An empty list writes nothing. Otherwise each FamilyChatMsg is written in list order, between
    // the errorcode and total fields.
    messages_.WriteTo(output, _repeated_messages_codec);
    if (Total != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(Total);
    }
    if (OnlineCount != 0) {
      output.WriteRawTag(32);
      output.WriteInt32(OnlineCount);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Errorcode != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Errorcode);
    }
    // Each element adds one tag byte, a varint length and its own CalculateSize result. Two
    // elements of 10 bytes each add (1 + 1 + 10) * 2 = 24.
    size += messages_.CalculateSize(_repeated_messages_codec);
    if (Total != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Total);
    }
    if (OnlineCount != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(OnlineCount);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(FamilyGetChat_S2C other) {
    if (other == null) {
      return;
    }
    if (other.Errorcode != 0) {
      Errorcode = other.Errorcode;
    }
    // Merging appends the other list's entries instead of replacing them, so merging the same
    // reply twice duplicates every chat entry.
    messages_.Add(other.messages_);
    if (other.Total != 0) {
      Total = other.Total;
    }
    if (other.OnlineCount != 0) {
      OnlineCount = other.OnlineCount;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          Errorcode = input.ReadInt32();
          break;
        }
        case 18: {
          // Each occurrence of tag 18 parses one more message and appends it. Entries therefore
          // build up across occurrences and across repeated MergeFrom calls on the same instance.
          messages_.AddEntriesFrom(input, _repeated_messages_codec);
          break;
        }
        case 24: {
          // Tag 24 is field 3 as a varint, and tag 32 below is field 4.
          Total = input.ReadInt32();
          break;
        }
        case 32: {
          OnlineCount = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// c->s 开始聊天
/// </summary>
public sealed class FamilyStartChat_C2S : pb::IMessage<FamilyStartChat_C2S> {
  private static readonly pb::MessageParser<FamilyStartChat_C2S> _parser = new pb::MessageParser<FamilyStartChat_C2S>(() => new FamilyStartChat_C2S());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<FamilyStartChat_C2S> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[61]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyStartChat_C2S() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyStartChat_C2S(FamilyStartChat_C2S other) : this() {
    chatType_ = other.chatType_;
    content_ = other.content_;
    gemId_ = other.gemId_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyStartChat_C2S Clone() {
    return new FamilyStartChat_C2S(this);
  }

  /// <summary>Field number for the "chat_type" field.</summary>
  public const int ChatTypeFieldNumber = 1;
  /// <summary>
  /// The enum starts at 0, which counts as unset and is not written.
  /// </summary>
  private global::Protobuf.ChatType chatType_ = 0;
  /// <summary>
  ///聊天类型
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Protobuf.ChatType ChatType {
    get { return chatType_; }
    set {
      chatType_ = value;
    }
  }

  /// <summary>Field number for the "content" field.</summary>
  public const int ContentFieldNumber = 2;
  /// <summary>
  /// Content starts as the empty string, not null, so the Content.Length checks elsewhere never
  /// meet null.
  /// </summary>
  private string content_ = "";
  /// <summary>
  ///聊天内容
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public string Content {
    get { return content_; }
    set {
      // Null is rejected with an exception instead of being stored. This keeps the non-null rule
      // that WriteTo, CalculateSize and GetHashCode depend on.
      content_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
    }
  }

  /// <summary>Field number for the "gem_id" field.</summary>
  public const int GemIdFieldNumber = 3;
  private int gemId_;
  /// <summary>
  ///宝石id
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int GemId {
    get { return gemId_; }
    set {
      gemId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as FamilyStartChat_C2S);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(FamilyStartChat_C2S other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (ChatType != other.ChatType) return false;
    // C# string inequality compares by value, character by character (ordinal), not by reference.
    if (Content != other.Content) return false;
    if (GemId != other.GemId) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (ChatType != 0) hash ^= ChatType.GetHashCode();
    if (Content.Length != 0) hash ^= Content.GetHashCode();
    if (GemId != 0) hash ^= GemId.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (ChatType != 0) {
      output.WriteRawTag(8);
      // The enum is written as its underlying int in varint form. A number with no named member
      // still round-trips unchanged.
      output.WriteEnum((int) ChatType);
    }
    if (Content.Length != 0) {
      output.WriteRawTag(18);
      // Tag 18 marks field 2 as length-delimited. The string is written as UTF-8 bytes after a
      // varint byte count.
      output.WriteString(Content);
    }
    if (GemId != 0) {
      output.WriteRawTag(24);
      output.WriteInt32(GemId);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (ChatType != 0) {
      size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ChatType);
    }
    if (Content.Length != 0) {
      // Size counts UTF-8 bytes, not chars. "hi" gives 1 + (1 + 2) = 4, while a single three-byte
      // UTF-8 character gives 1 + (1 + 3) = 5.
      size += 1 + pb::CodedOutputStream.ComputeStringSize(Content);
    }
    if (GemId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(GemId);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(FamilyStartChat_C2S other) {
    if (other == null) {
      return;
    }
    if (other.ChatType != 0) {
      ChatType = other.ChatType;
    }
    if (other.Content.Length != 0) {
      Content = other.Content;
    }
    if (other.GemId != 0) {
      GemId = other.GemId;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          // This skips the property and casts the raw number straight to ChatType. Numbers the
          // enum does not name are kept as they are, not dropped.
          chatType_ = (global::Protobuf.ChatType) input.ReadEnum();
          break;
        }
        case 18: {
          // ReadString decodes UTF-8 and returns a string, so the setter's null check does not
          // fire here.
          Content = input.ReadString();
          break;
        }
        case 24: {
          GemId = input.ReadInt32();
          break;
        }
      }
    }
  }

}

/// <summary>
/// s->c
/// </summary>
public sealed class FamilyStartChat_S2C : pb::IMessage<FamilyStartChat_S2C> {
  private static readonly pb::MessageParser<FamilyStartChat_S2C> _parser = new pb::MessageParser<FamilyStartChat_S2C>(() => new FamilyStartChat_S2C());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<FamilyStartChat_S2C> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[62]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyStartChat_S2C() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyStartChat_S2C(FamilyStartChat_S2C other) : this() {
    errorcode_ = other.errorcode_;
    // A present nested message is cloned, and an absent one stays null. The copy and the source
    // therefore do not share a FamilyChatMsg instance.
    Message = other.message_ != null ? other.Message.Clone() : null;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyStartChat_S2C Clone() {
    return new FamilyStartChat_S2C(this);
  }

  /// <summary>Field number for the "errorcode" field.</summary>
  public const int ErrorcodeFieldNumber = 1;
  private int errorcode_;
  /// <summary>
  ///错误码
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int Errorcode {
    get { return errorcode_; }
    set {
      errorcode_ = value;
    }
  }

  /// <summary>Field number for the "message" field.</summary>
  public const int MessageFieldNumber = 2;
  /// <summary>
  /// Null means the reply has no nested message. WriteTo, CalculateSize, GetHashCode and MergeFrom
  /// all test for null before using it.
  /// </summary>
  private global::Protobuf.FamilyChatMsg message_;
  /// <summary>
  ///新消息
  /// </summary>
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public global::Protobuf.FamilyChatMsg Message {
    get { return message_; }
    set {
      message_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as FamilyStartChat_S2C);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(FamilyStartChat_S2C other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (Errorcode != other.Errorcode) return false;
    // object.Equals handles null on either side. It returns true when both are null, or when both
    // are present and the nested Equals agrees.
    if (!object.Equals(Message, other.Message)) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (Errorcode != 0) hash ^= Errorcode.GetHashCode();
    // The nested message's hash is mixed in only when it is present, so an absent message and a
    // zero errorcode leave the hash at 1.
    if (message_ != null) hash ^= Message.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (Errorcode != 0) {
      output.WriteRawTag(8);
      output.WriteInt32(Errorcode);
    }
    // Presence depends on null, not on content. An empty but non-null FamilyChatMsg is still
    // written as tag 18 with length 0.
    if (message_ != null) {
      output.WriteRawTag(18);
      output.WriteMessage(Message);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (Errorcode != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(Errorcode);
    }
    if (message_ != null) {
      // One tag byte, a varint length prefix and the nested size. A 20-byte nested message adds 1
      // + 1 + 20 = 22.
      size += 1 + pb::CodedOutputStream.ComputeMessageSize(Message);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(FamilyStartChat_S2C other) {
    if (other == null) {
      return;
    }
    if (other.Errorcode != 0) {
      Errorcode = other.Errorcode;
    }
    if (other.message_ != null) {
      // If this instance already holds a message, the source's fields are merged into it instead
      // of replacing it. If not, a new empty instance is created and filled, so the result never
      // points at the source's object.
      if (message_ == null) {
        message_ = new global::Protobuf.FamilyChatMsg();
      }
      Message.MergeFrom(other.Message);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          Errorcode = input.ReadInt32();
          break;
        }
        case 18: {
          // A second tag 18 merges into the message already read instead of starting over, which
          // is protobuf's rule for embedded messages.
          if (message_ == null) {
            message_ = new global::Protobuf.FamilyChatMsg();
          }
          // ReadMessage reads the length prefix and limits parsing to that many bytes. The nested
          // parse stops at the end of its own bytes, and this loop then resumes with the next
          // outer tag.
          input.ReadMessage(message_);
          break;
        }
      }
    }
  }

}

/// <summary>
/// c->s
/// </summary>
public sealed class FamilyStartDonate_C2S : pb::IMessage<FamilyStartDonate_C2S> {
  private static readonly pb::MessageParser<FamilyStartDonate_C2S> _parser = new pb::MessageParser<FamilyStartDonate_C2S>(() => new FamilyStartDonate_C2S());
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pb::MessageParser<FamilyStartDonate_C2S> Parser { get { return _parser; } }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public static pbr::MessageDescriptor Descriptor {
    get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[63]; }
  }

  pbr::MessageDescriptor pb::IMessage.Descriptor {
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    get { return Descriptor; }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyStartDonate_C2S() {
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyStartDonate_C2S(FamilyStartDonate_C2S other) : this() {
    messageId_ = other.messageId_;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public FamilyStartDonate_C2S Clone() {
    return new FamilyStartDonate_C2S(this);
  }

  /// <summary>Field number for the "message_id" field.</summary>
  public const int MessageIdFieldNumber = 1;
  /// <summary>
  /// A plain int32 with no further checks. A zero id is not written, so the reader cannot tell it
  /// from an absent field.
  /// </summary>
  private int messageId_;
  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int MessageId {
    get { return messageId_; }
    set {
      messageId_ = value;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override bool Equals(object other) {
    return Equals(other as FamilyStartDonate_C2S);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public bool Equals(FamilyStartDonate_C2S other) {
    if (ReferenceEquals(other, null)) {
      return false;
    }
    if (ReferenceEquals(other, this)) {
      return true;
    }
    if (MessageId != other.MessageId) return false;
    return true;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override int GetHashCode() {
    int hash = 1;
    if (MessageId != 0) hash ^= MessageId.GetHashCode();
    return hash;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public override string ToString() {
    return pb::JsonFormatter.ToDiagnosticString(this);
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void WriteTo(pb::CodedOutputStream output) {
    if (MessageId != 0) {
      output.WriteRawTag(8);
      // Tag 8 is field 1 as a varint. For example, MessageId 7 encodes as the two bytes 8, 7, and
      // MessageId 0 encodes as nothing.
      output.WriteInt32(MessageId);
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public int CalculateSize() {
    int size = 0;
    if (MessageId != 0) {
      size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageId);
    }
    return size;
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(FamilyStartDonate_C2S other) {
    if (other == null) {
      return;
    }
    if (other.MessageId != 0) {
      MessageId = other.MessageId;
    }
  }

  [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
  public void MergeFrom(pb::CodedInputStream input) {
    uint tag;
    while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
        default:
          input.SkipLastField();
          break;
        case 8: {
          // Tag 8 is the only tag this message reads; any other field in the input is skipped by
          // the default branch.
          MessageId = input.ReadInt32();
          break;
        }
      }
    }
  }

}

#endregion

}

#endregion Designer generated code
