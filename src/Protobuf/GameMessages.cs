#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protobuf {

  /// <summary>
  /// Reply holding an error code, a list of FriendMsg entries and a total. Nothing here ties Total
  /// to the list's length, so the two can differ.
  /// </summary>
  public sealed class GetFriendList_S2C : pb::IMessage<GetFriendList_S2C>
  {
    /// <summary>
    /// Shared by all instances. Its factory yields an empty message, which Parser.ParseFrom then
    /// fills through MergeFrom(CodedInputStream).
    /// </summary>
    private static readonly pb::MessageParser<GetFriendList_S2C> _parser = new pb::MessageParser<GetFriendList_S2C>(() => new GetFriendList_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GetFriendList_S2C> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 11 picks this type out of GameReflection.Descriptor.MessageTypes. It must match the
      // message's position there, or reflection and ToString would describe a different message.
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[11]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Tag 18 is field number 2 shifted left three bits and combined with wire type 2
    /// (length-delimited): 2&lt;&lt;3 | 2 = 18. Each FriendMsg is written as its own tag, length
    /// and payload record.
    /// </summary>
    private static readonly pb::FieldCodec<global::Protobuf.FriendMsg> _repeated_friends_codec
        = pb::FieldCodec.ForMessage(18, global::Protobuf.FriendMsg.Parser);
    /// <summary>
    /// Readonly and never null. Callers edit the list through Friends rather than replacing it, and
    /// only the copy constructor assigns it anew.
    /// </summary>
    private readonly pbc::RepeatedField<global::Protobuf.FriendMsg> friends_ = new pbc::RepeatedField<global::Protobuf.FriendMsg>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetFriendList_S2C() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetFriendList_S2C(GetFriendList_S2C other) : this() {
      // Scalars copy by value. The list is copied with Clone, so the new message owns its own list
      // and adding to one does not show in the other.
      errorcode_ = other.errorcode_;
      friends_ = other.friends_.Clone();
      total_ = other.total_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetFriendList_S2C Clone() {
      return new GetFriendList_S2C(this);
    }

    /// <summary>Field number for the "errorcode" field.</summary>
    public const int ErrorcodeFieldNumber = 1;
    /// <summary>
    /// Zero is the default and counts as unset: WriteTo omits it, and MergeFrom(other) will not
    /// copy a zero over a nonzero value.
    /// </summary>
    private int errorcode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Errorcode {
      get { return errorcode_; }
      set {
        errorcode_ = value;
      }
    }

    /// <summary>Field number for the "friends" field.</summary>
    public const int FriendsFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::Protobuf.FriendMsg> Friends {
      // Getter only, so a different list cannot be swapped in, though its contents can be changed
      // freely.
      get { return friends_; }
    }

    /// <summary>Field number for the "total" field.</summary>
    public const int TotalFieldNumber = 3;
    private int total_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Total {
      get { return total_; }
      set {
        total_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      // An argument of any other type becomes null through as, which the typed overload turns into
      // false.
      return Equals(other as GetFriendList_S2C);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(GetFriendList_S2C other) {
      // Null never equals. The same instance returns true before any field is compared.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Errorcode != other.Errorcode) return false;
      // RepeatedField equality compares count and each element in order, so the same friends in a
      // different order are unequal.
      if(!friends_.Equals(other.friends_)) return false;
      if (Total != other.Total) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      // Starts at 1 and XORs in each non-default field's hash. Skipping zero scalars keeps the
      // hash consistent with Equals.
      int hash = 1;
      if (Errorcode != 0) hash ^= Errorcode.GetHashCode();
      // The list hash is always mixed in, even when the list is empty.
      hash ^= friends_.GetHashCode();
      if (Total != 0) hash ^= Total.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      // Builds diagnostic JSON from the descriptor, so the output depends on MessageTypes[11]
      // being the right entry.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields go out in field-number order and defaults are skipped. Example: Errorcode 3, no
      // friends and Total 20 give the bytes 08 03 18 14, where tag 8 is field 1 varint, 24 is
      // field 3 varint, and 20 is 0x14.
      if (Errorcode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Errorcode);
      }
      // Writes one tag-18 record per element. An empty list writes nothing.
      friends_.WriteTo(output, _repeated_friends_codec);
      if (Total != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Total);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      // Must match WriteTo byte for byte, since buffers and enclosing length prefixes are sized
      // from it. For the example above, each present scalar costs one tag byte plus a one-byte
      // varint: 2 + 2 = 4.
      int size = 0;
      if (Errorcode != 0) {
        // ComputeInt32Size gives 1 for 0 to 127, 2 for 128 to 16383, and 10 for any negative
        // value, so Errorcode -1 adds 11 bytes in total.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Errorcode);
      }
      size += friends_.CalculateSize(_repeated_friends_codec);
      if (Total != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Total);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(GetFriendList_S2C other) {
      // A null source is ignored. Nonzero scalars overwrite the current ones and zero scalars
      // leave them alone.
      if (other == null) {
        return;
      }
      if (other.Errorcode != 0) {
        Errorcode = other.Errorcode;
      }
      // Entries are appended after the existing ones and never deduplicated, so merging the same
      // reply twice doubles the list.
      friends_.Add(other.friends_);
      if (other.Total != 0) {
        Total = other.Total;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // Loops until ReadTag returns 0 at the end of input. A later occurrence of a scalar tag
      // overwrites an earlier one.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped and no copy is kept, so writing the message back out drops
            // them.
            input.SkipLastField();
            break;
          case 8: {
            Errorcode = input.ReadInt32();
            break;
          }
          case 18: {
            // Each tag-18 record adds one parsed FriendMsg, in arrival order.
            friends_.AddEntriesFrom(input, _repeated_friends_codec);
            break;
          }
          case 24: {
            Total = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Paging request with two int32 fields, start (tag 8) and limit (tag 16). Both default to zero,
  /// and a zero cannot be told apart from an absent field once encoded.
  /// </summary>
  public sealed class GetBlockList_C2S : pb::IMessage<GetBlockList_C2S>
  {
    private static readonly pb::MessageParser<GetBlockList_C2S> _parser = new pb::MessageParser<GetBlockList_C2S>(() => new GetBlockList_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GetBlockList_C2S> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 12 selects this message in GameReflection's MessageTypes list and must stay in step
      // with it.
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[12]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetBlockList_C2S() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetBlockList_C2S(GetBlockList_C2S other) : this() {
      // Only value fields, so the copy shares nothing with the source.
      start_ = other.start_;
      limit_ = other.limit_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetBlockList_C2S Clone() {
      return new GetBlockList_C2S(this);
    }

    /// <summary>Field number for the "start" field.</summary>
    public const int StartFieldNumber = 1;
    private int start_;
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
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Limit {
      get { return limit_; }
      set {
        limit_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as GetBlockList_C2S);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(GetBlockList_C2S other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Start != other.Start) return false;
      if (Limit != other.Limit) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // XORs in only nonzero fields, so a default message hashes to 1, the same as any other
      // all-zero instance it equals.
      if (Start != 0) hash ^= Start.GetHashCode();
      if (Limit != 0) hash ^= Limit.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      // Example: Start 0 and Limit 10 write only 10 0A, where tag 16 is field 2 varint (2<<3 | 0).
      // An all-default message writes zero bytes.
      if (Start != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Start);
      }
      if (Limit != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Limit);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Start != 0) {
        // One tag byte plus the varint length. For Start 300 that is 1 + 2 = 3, since 300 exceeds
        // 127.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Start);
      }
      if (Limit != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Limit);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(GetBlockList_C2S other) {
      if (other == null) {
        return;
      }
      // Zero in the source keeps the current value, so merging cannot reset Start or Limit to
      // zero.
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
      // Tag 8 feeds Start and tag 16 feeds Limit. Any other tag is skipped and discarded.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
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
  /// 返回黑名单列表
  /// </summary>
  public sealed class GetBlockList_S2C : pb::IMessage<GetBlockList_S2C>
  {
    /// <summary>
    /// Same field numbers and types as GetFriendList_S2C, with the list named blocks. The bytes
    /// written by one therefore parse as the other.
    /// </summary>
    private static readonly pb::MessageParser<GetBlockList_S2C> _parser = new pb::MessageParser<GetBlockList_S2C>(() => new GetBlockList_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GetBlockList_S2C> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 13 in GameReflection's MessageTypes. It must match this message's position there.
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[13]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>
    /// Same tag-18 FriendMsg codec as the friend list: field 2, wire type 2.
    /// </summary>
    private static readonly pb::FieldCodec<global::Protobuf.FriendMsg> _repeated_blocks_codec
        = pb::FieldCodec.ForMessage(18, global::Protobuf.FriendMsg.Parser);
    private readonly pbc::RepeatedField<global::Protobuf.FriendMsg> blocks_ = new pbc::RepeatedField<global::Protobuf.FriendMsg>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetBlockList_S2C() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetBlockList_S2C(GetBlockList_S2C other) : this() {
      errorcode_ = other.errorcode_;
      // Clone gives the copy its own list, so edits to either block list stay separate.
      blocks_ = other.blocks_.Clone();
      total_ = other.total_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetBlockList_S2C Clone() {
      return new GetBlockList_S2C(this);
    }

    /// <summary>Field number for the "errorcode" field.</summary>
    public const int ErrorcodeFieldNumber = 1;
    private int errorcode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Errorcode {
      get { return errorcode_; }
      set {
        errorcode_ = value;
      }
    }

    /// <summary>Field number for the "blocks" field.</summary>
    public const int BlocksFieldNumber = 2;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public pbc::RepeatedField<global::Protobuf.FriendMsg> Blocks {
      get { return blocks_; }
    }

    /// <summary>Field number for the "total" field.</summary>
    public const int TotalFieldNumber = 3;
    private int total_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Total {
      get { return total_; }
      set {
        total_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as GetBlockList_S2C);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(GetBlockList_S2C other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Errorcode != other.Errorcode) return false;
      // Order-sensitive, element-by-element comparison of the two block lists.
      if(!blocks_.Equals(other.blocks_)) return false;
      if (Total != other.Total) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      if (Errorcode != 0) hash ^= Errorcode.GetHashCode();
      // Always mixed in, even for an empty list.
      hash ^= blocks_.GetHashCode();
      if (Total != 0) hash ^= Total.GetHashCode();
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
      // One length-delimited record per blocked entry. An empty list adds no bytes.
      blocks_.WriteTo(output, _repeated_blocks_codec);
      if (Total != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Total);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Errorcode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Errorcode);
      }
      // Sums the tag, length prefix and payload of every element, matching the records that
      // WriteTo emits.
      size += blocks_.CalculateSize(_repeated_blocks_codec);
      if (Total != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Total);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(GetBlockList_S2C other) {
      if (other == null) {
        return;
      }
      if (other.Errorcode != 0) {
        Errorcode = other.Errorcode;
      }
      // Appends the source's entries after the current ones without removing duplicates.
      blocks_.Add(other.blocks_);
      if (other.Total != 0) {
        Total = other.Total;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unrecognised fields are dropped, not preserved.
            input.SkipLastField();
            break;
          case 8: {
            Errorcode = input.ReadInt32();
            break;
          }
          case 18: {
            // Each tag-18 record parses one FriendMsg and appends it.
            blocks_.AddEntriesFrom(input, _repeated_blocks_codec);
            break;
          }
          case 24: {
            Total = input.ReadInt32();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 查询一个好友是否存在
  /// </summary>
  public sealed class FindFriend_C2S : pb::IMessage<FindFriend_C2S>
  {
    /// <summary>
    /// Parser for a single-field message whose only content is the username string.
    /// </summary>
    private static readonly pb::MessageParser<FindFriend_C2S> _parser = new pb::MessageParser<FindFriend_C2S>(() => new FindFriend_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<FindFriend_C2S> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 14 in GameReflection's MessageTypes.
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[14]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public FindFriend_C2S() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public FindFriend_C2S(FindFriend_C2S other) : this() {
      // Strings are immutable, so sharing the reference still gives an independent copy.
      username_ = other.username_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public FindFriend_C2S Clone() {
      return new FindFriend_C2S(this);
    }

    /// <summary>Field number for the "username" field.</summary>
    public const int UsernameFieldNumber = 1;
    /// <summary>
    /// Starts as the empty string, not null, and the setter keeps it non-null, so Length is always
    /// safe to read.
    /// </summary>
    private string username_ = "";
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public string Username {
      get { return username_; }
      set {
        // CheckNotNull throws ArgumentNullException on null. To clear the field, assign an empty
        // string.
        username_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as FindFriend_C2S);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(FindFriend_C2S other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // C# string != is an ordinal, case-sensitive comparison, so usernames differing only in case
      // are unequal.
      if (Username != other.Username) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // An empty username adds nothing, matching Equals, where empty equals unset.
      if (Username.Length != 0) hash ^= Username.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Username.Length != 0) {
        // Tag 10 is field 1 with wire type 2. WriteString emits a varint byte length followed by
        // the UTF-8 bytes.
        output.WriteRawTag(10);
        output.WriteString(Username);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Username.Length != 0) {
        // Tag byte plus length prefix plus UTF-8 byte count: a three-letter ASCII name costs 1 + 1
        // + 3 = 5. A non-ASCII character counts two to four bytes.
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Username);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(FindFriend_C2S other) {
      if (other == null) {
        return;
      }
      // An empty source username never clears a non-empty one.
      if (other.Username.Length != 0) {
        Username = other.Username;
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
          case 10: {
            // ReadString decodes UTF-8 and returns a non-null string, so the setter's null check
            // passes.
            Username = input.ReadString();
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// 返回查到的好友
  /// </summary>
  public sealed class FindFriend_S2C : pb::IMessage<FindFriend_S2C>
  {
    /// <summary>
    /// Parser for the lookup reply, which holds an error code and at most one nested FriendMsg.
    /// </summary>
    private static readonly pb::MessageParser<FindFriend_S2C> _parser = new pb::MessageParser<FindFriend_S2C>(() => new FindFriend_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<FindFriend_S2C> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 15 in GameReflection's MessageTypes.
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[15]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public FindFriend_S2C() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public FindFriend_S2C(FindFriend_S2C other) : this() {
      errorcode_ = other.errorcode_;
      // Null stays null. Otherwise the nested message is cloned, so the copy never shares the
      // FriendMsg instance.
      Friend = other.friend_ != null ? other.Friend.Clone() : null;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public FindFriend_S2C Clone() {
      return new FindFriend_S2C(this);
    }

    /// <summary>Field number for the "errorcode" field.</summary>
    public const int ErrorcodeFieldNumber = 1;
    private int errorcode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Errorcode {
      get { return errorcode_; }
      set {
        errorcode_ = value;
      }
    }

    /// <summary>Field number for the "friend" field.</summary>
    public const int FriendFieldNumber = 2;
    /// <summary>
    /// Null means absent. Unlike a scalar, a present but all-default FriendMsg is still written, as
    /// tag 18 followed by a zero length.
    /// </summary>
    private global::Protobuf.FriendMsg friend_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public global::Protobuf.FriendMsg Friend {
      get { return friend_; }
      set {
        // Accepts null and keeps the assigned reference, so later edits through the caller's
        // reference show up here.
        friend_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as FindFriend_S2C);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(FindFriend_S2C other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Errorcode != other.Errorcode) return false;
      // object.Equals treats two nulls as equal and one null as unequal, and otherwise calls
      // FriendMsg's Equals.
      if (!object.Equals(Friend, other.Friend)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      if (Errorcode != 0) hash ^= Errorcode.GetHashCode();
      // The nested hash is mixed in only when a friend is present.
      if (friend_ != null) hash ^= Friend.GetHashCode();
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
      if (friend_ != null) {
        // Tag 18 is field 2, wire type 2. WriteMessage writes the nested size as a varint, then
        // the nested fields.
        output.WriteRawTag(18);
        output.WriteMessage(Friend);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Errorcode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Errorcode);
      }
      if (friend_ != null) {
        // ComputeMessageSize already includes the nested length prefix, so only the tag byte is
        // added here.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(Friend);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(FindFriend_S2C other) {
      if (other == null) {
        return;
      }
      if (other.Errorcode != 0) {
        Errorcode = other.Errorcode;
      }
      // Merges into the existing nested message field by field rather than replacing it. If none
      // exists, it creates an empty one first.
      if (other.friend_ != null) {
        if (friend_ == null) {
          friend_ = new global::Protobuf.FriendMsg();
        }
        Friend.MergeFrom(other.Friend);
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
            // A later tag-8 record overwrites an earlier error code.
            Errorcode = input.ReadInt32();
            break;
          }
          case 18: {
            // Repeated tag-18 records merge into the same FriendMsg instead of replacing it,
            // following protobuf's rule for singular message fields.
            if (friend_ == null) {
              friend_ = new global::Protobuf.FriendMsg();
            }
            input.ReadMessage(friend_);
            break;
          }
        }
      }
    }
  }

  /// <summary>
  /// Paging request with the same start and limit layout as GetBlockList_C2S, so the encoded bytes
  /// of the two are interchangeable.
  /// </summary>
  public sealed class GetFriendRequestList_C2S : pb::IMessage<GetFriendRequestList_C2S>
  {
    private static readonly pb::MessageParser<GetFriendRequestList_C2S> _parser = new pb::MessageParser<GetFriendRequestList_C2S>(() => new GetFriendRequestList_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pb::MessageParser<GetFriendRequestList_C2S> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public static pbr::MessageDescriptor Descriptor {
      // Index 16 in GameReflection's MessageTypes.
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[16]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetFriendRequestList_C2S() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetFriendRequestList_C2S(GetFriendRequestList_C2S other) : this() {
      // Value copies only, so the clone is fully independent.
      start_ = other.start_;
      limit_ = other.limit_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public GetFriendRequestList_C2S Clone() {
      return new GetFriendRequestList_C2S(this);
    }

    /// <summary>Field number for the "start" field.</summary>
    public const int StartFieldNumber = 1;
    private int start_;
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
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int Limit {
      get { return limit_; }
      set {
        limit_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override bool Equals(object other) {
      return Equals(other as GetFriendRequestList_C2S);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public bool Equals(GetFriendRequestList_C2S other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // Compares field by field. Two requests with the same Start and Limit are equal whether or
      // not either field was ever set.
      if (Start != other.Start) return false;
      if (Limit != other.Limit) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override int GetHashCode() {
      int hash = 1;
      // Zero fields are skipped, so the hash agrees with Equals for default values.
      if (Start != 0) hash ^= Start.GetHashCode();
      if (Limit != 0) hash ^= Limit.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void WriteTo(pb::CodedOutputStream output) {
      if (Start != 0) {
        // Tag 8 then the varint for Start. A start of 0 is never written.
        output.WriteRawTag(8);
        output.WriteInt32(Start);
      }
      if (Limit != 0) {
        // Tag 16 is field 2 varint. Limit 10 encodes as 10 0A.
        output.WriteRawTag(16);
        output.WriteInt32(Limit);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public int CalculateSize() {
      int size = 0;
      if (Start != 0) {
        // Negative values take 10 bytes plus the tag, so Start -1 costs 11 bytes.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Start);
      }
      if (Limit != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Limit);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public void MergeFrom(GetFriendRequestList_C2S other) {
      if (other == null) {
        return;
      }
      // Only nonzero source values overwrite. A zero in the source leaves the target unchanged.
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
      // Reads until the end of input. Repeated tags keep the last value, and unknown tags are
      // skipped and discarded.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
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

}

#endregion Designer generated code
