/*
 * Holds one family chat message as a protobuf message with eighteen fields, and converts it to and
 * from the protobuf binary format. WriteTo writes each non-default field in field-number order,
 * and CalculateSize must count exactly the bytes WriteTo writes. MergeFrom(CodedInputStream) reads
 * the same tags back, so a change to any field must be made in all three, and also in the copy
 * constructor, Equals, GetHashCode and MergeFrom(FamilyChatMsg). A number left at zero or a string
 * left empty is never written, so a reader cannot tell it apart from an unset field. The two list
 * fields are read-only references that callers fill in place.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protobuf
{
  public sealed class FamilyChatMsg : pb::IMessage<FamilyChatMsg> {
    /// <summary>
    /// The parser creates each message as an empty instance through this lambda and fills it
    /// through MergeFrom(CodedInputStream), so a parsed message starts from the same defaults as
    /// one made with the public constructor.
    /// </summary>
    private static readonly pb::MessageParser<FamilyChatMsg> _parser = new pb::MessageParser<FamilyChatMsg>(() => new FamilyChatMsg());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FamilyChatMsg> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The descriptor is looked up by position in CommonReflection's list of message types, so
      // this index depends on the order of messages in that descriptor and must stay in step with
      // it.
      get { return global::Protobuf.CommonReflection.Descriptor.MessageTypes[9]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    /// <summary>消息id</summary>
    public const int MessageIdFieldNumber = 1;
    private int messageId_;

    /// <summary>角色ID</summary>
    public const int UsernameFieldNumber = 2;
    private string username_ = "";

    /// <summary>昵称</summary>
    public const int NicknameFieldNumber = 3;
    private string nickname_ = "";

    /// <summary>头像id</summary>
    public const int HeadimgFieldNumber = 4;
    private int headimg_;

    /// <summary>创建时间</summary>
    public const int CreateTimeFieldNumber = 5;
    private int createTime_;

    /// <summary>聊天内容</summary>
    public const int ContentFieldNumber = 6;
    private string content_ = "";

    /// <summary>chattype 类型</summary>
    public const int ChatTypeFieldNumber = 7;
    /// <summary>
    /// Starts at the enum value numbered zero; WriteTo, CalculateSize and MergeFrom all treat that
    /// value as absent.
    /// </summary>
    private global::Protobuf.ChatType chatType_ = 0;

    /// <summary>宝石id 专属</summary>
    public const int GemIdFieldNumber = 8;
    private int gemId_;

    /// <summary>宝石捐赠 专属</summary>
    public const int DonatelistFieldNumber = 9;
    /// <summary>
    /// The tag 74 is (9 &lt;&lt; 3) | 2: field number 9 with the length-delimited wire type. The
    /// codec writes this tag before each list element and reads elements that carry it.
    /// </summary>
    private static readonly pb::FieldCodec<global::Protobuf.FamilyDonateItemMsg> _repeated_donatelist_codec
        = pb::FieldCodec.ForMessage(74, global::Protobuf.FamilyDonateItemMsg.Parser);
    /// <summary>
    /// The field is readonly and the property has no setter, so the list object is never replaced.
    /// Decoding and merging append to it, and callers add or remove items on the instance returned
    /// by Donatelist.
    /// </summary>
    private readonly pbc::RepeatedField<global::Protobuf.FamilyDonateItemMsg> donatelist_ = new pbc::RepeatedField<global::Protobuf.FamilyDonateItemMsg>();

    /// <summary>宝石捐赠 领取量</summary>
    public const int ReceiveCountFieldNumber = 10;
    private int receiveCount_;

    /// <summary>宝石捐赠 总需求量</summary>
    public const int TotalCountFieldNumber = 11;
    private int totalCount_;

    /// <summary>系统通知 公告id</summary>
    public const int NoticeIdFieldNumber = 12;
    private int noticeId_;

    /// <summary>系统通知参数</summary>
    public const int ParamsFieldNumber = 13;
    /// <summary>
    /// Here 106 is (13 &lt;&lt; 3) | 2, so each string in Params goes on the wire as its own
    /// field-13 entry, each with this tag.
    /// </summary>
    private static readonly pb::FieldCodec<string> _repeated_params_codec
        = pb::FieldCodec.ForString(106);
    private readonly pbc::RepeatedField<string> params_ = new pbc::RepeatedField<string>();

    public const int NewUsernameFieldNumber = 14;
    private string newUsername_ = "";

    /// <summary>修改昵称</summary>
    public const int NewNicknameFieldNumber = 15;
    private string newNickname_ = "";

    /// <summary>修改头像</summary>
    public const int NewHeadimgFieldNumber = 16;
    private int newHeadimg_;

    public const int NewLevelFieldNumber = 17;
    private int newLevel_;

    /// <summary>修改战力</summary>
    public const int NewScoreFieldNumber = 18;
    private int newScore_;

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyChatMsg() {
    }

    /// <summary>
    /// Builds an independent copy. Value fields and immutable strings are assigned directly, while
    /// the two lists are cloned so that changes to one message's lists never show in the other.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyChatMsg(FamilyChatMsg other) : this() {
      messageId_ = other.messageId_;
      username_ = other.username_;
      nickname_ = other.nickname_;
      headimg_ = other.headimg_;
      createTime_ = other.createTime_;
      content_ = other.content_;
      chatType_ = other.chatType_;
      gemId_ = other.gemId_;
      // Without Clone both messages would share one list object, and Donatelist.Add on the copy
      // would also change the original.
      donatelist_ = other.donatelist_.Clone();
      receiveCount_ = other.receiveCount_;
      totalCount_ = other.totalCount_;
      noticeId_ = other.noticeId_;
      params_ = other.params_.Clone();
      newUsername_ = other.newUsername_;
      newNickname_ = other.newNickname_;
      newHeadimg_ = other.newHeadimg_;
      newLevel_ = other.newLevel_;
      newScore_ = other.newScore_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyChatMsg Clone() {
      return new FamilyChatMsg(this);
    }

    /// <summary>消息id</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int MessageId {
      get { return messageId_; }
      set {
        messageId_ = value;
      }
    }

    /// <summary>角色ID</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Username {
      get { return username_; }
      set {
        // A null value throws ArgumentNullException here. Because of this, every string field
        // stays non-null, and Equals, GetHashCode, WriteTo and CalculateSize can read .Length
        // without a null check.
        username_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>昵称</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Nickname {
      get { return nickname_; }
      set {
        nickname_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>头像id</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Headimg {
      get { return headimg_; }
      set {
        headimg_ = value;
      }
    }

    /// <summary>创建时间</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CreateTime {
      get { return createTime_; }
      set {
        createTime_ = value;
      }
    }

    /// <summary>聊天内容</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string Content {
      get { return content_; }
      set {
        content_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>chattype 类型</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public global::Protobuf.ChatType ChatType {
      get { return chatType_; }
      set {
        chatType_ = value;
      }
    }

    /// <summary>宝石id 专属</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int GemId {
      get { return gemId_; }
      set {
        gemId_ = value;
      }
    }

    /// <summary>宝石捐赠 专属</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Protobuf.FamilyDonateItemMsg> Donatelist {
      // Read-only: to replace the contents, clear the list and add the new items. Assigning a new
      // list is not possible.
      get { return donatelist_; }
    }

    /// <summary>宝石捐赠 领取量</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ReceiveCount {
      get { return receiveCount_; }
      set {
        receiveCount_ = value;
      }
    }

    /// <summary>宝石捐赠 总需求量</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int TotalCount {
      get { return totalCount_; }
      set {
        totalCount_ = value;
      }
    }

    /// <summary>系统通知 公告id</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NoticeId {
      get { return noticeId_; }
      set {
        noticeId_ = value;
      }
    }

    /// <summary>系统通知参数</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<string> Params {
      get { return params_; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string NewUsername {
      get { return newUsername_; }
      set {
        newUsername_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>修改昵称</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public string NewNickname {
      get { return newNickname_; }
      set {
        newNickname_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>修改头像</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NewHeadimg {
      get { return newHeadimg_; }
      set {
        newHeadimg_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NewLevel {
      get { return newLevel_; }
      set {
        newLevel_ = value;
      }
    }

    /// <summary>修改战力</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int NewScore {
      get { return newScore_; }
      set {
        newScore_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      // The as-cast turns any object that is not a FamilyChatMsg into null, which the typed
      // overload reports as not equal.
      return Equals(other as FamilyChatMsg);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FamilyChatMsg other) {
      // Null never equals an instance. The reference check after it is only a shortcut for
      // comparing a message with itself.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (MessageId != other.MessageId) return false;
      if (Username != other.Username) return false;
      if (Nickname != other.Nickname) return false;
      if (Headimg != other.Headimg) return false;
      if (CreateTime != other.CreateTime) return false;
      if (Content != other.Content) return false;
      if (ChatType != other.ChatType) return false;
      if (GemId != other.GemId) return false;
      // RepeatedField equality compares the items pairwise in order, so two lists with the same
      // items in a different order are not equal.
      if(!donatelist_.Equals(other.donatelist_)) return false;
      if (ReceiveCount != other.ReceiveCount) return false;
      if (TotalCount != other.TotalCount) return false;
      if (NoticeId != other.NoticeId) return false;
      if(!params_.Equals(other.params_)) return false;
      if (NewUsername != other.NewUsername) return false;
      if (NewNickname != other.NewNickname) return false;
      if (NewHeadimg != other.NewHeadimg) return false;
      if (NewLevel != other.NewLevel) return false;
      if (NewScore != other.NewScore) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash is an XOR of the hashes of non-default fields, so a field left at zero or empty
      // has no effect. This keeps it consistent with Equals, because equal messages have the same
      // set of non-default values. The lists are always mixed in; their hashes are built from
      // their items.
      int hash = 1;
      if (MessageId != 0) hash ^= MessageId.GetHashCode();
      if (Username.Length != 0) hash ^= Username.GetHashCode();
      if (Nickname.Length != 0) hash ^= Nickname.GetHashCode();
      if (Headimg != 0) hash ^= Headimg.GetHashCode();
      if (CreateTime != 0) hash ^= CreateTime.GetHashCode();
      if (Content.Length != 0) hash ^= Content.GetHashCode();
      if (ChatType != 0) hash ^= ChatType.GetHashCode();
      if (GemId != 0) hash ^= GemId.GetHashCode();
      hash ^= donatelist_.GetHashCode();
      if (ReceiveCount != 0) hash ^= ReceiveCount.GetHashCode();
      if (TotalCount != 0) hash ^= TotalCount.GetHashCode();
      if (NoticeId != 0) hash ^= NoticeId.GetHashCode();
      hash ^= params_.GetHashCode();
      if (NewUsername.Length != 0) hash ^= NewUsername.GetHashCode();
      if (NewNickname.Length != 0) hash ^= NewNickname.GetHashCode();
      if (NewHeadimg != 0) hash ^= NewHeadimg.GetHashCode();
      if (NewLevel != 0) hash ^= NewLevel.GetHashCode();
      if (NewScore != 0) hash ^= NewScore.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Produces the protobuf JSON form of the message for logging and debugging. It is not a wire
      // format that MergeFrom reads.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Each tag is (field number << 3) | wire type. For example, 8 is field 1 as a varint, and 18
      // is field 2 as a length-delimited string. Fields are written in ascending field-number
      // order, and any field at its default is left out.
      if (MessageId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(MessageId);
      }
      if (Username.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Username);
      }
      if (Nickname.Length != 0) {
        output.WriteRawTag(26);
        output.WriteString(Nickname);
      }
      if (Headimg != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Headimg);
      }
      if (CreateTime != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(CreateTime);
      }
      if (Content.Length != 0) {
        output.WriteRawTag(50);
        output.WriteString(Content);
      }
      if (ChatType != 0) {
        output.WriteRawTag(56);
        output.WriteEnum((int) ChatType);
      }
      if (GemId != 0) {
        output.WriteRawTag(64);
        output.WriteInt32(GemId);
      }
      // Writes one tag-74 entry per item, each followed by its length and bytes. An empty list
      // writes nothing.
      donatelist_.WriteTo(output, _repeated_donatelist_codec);
      if (ReceiveCount != 0) {
        output.WriteRawTag(80);
        output.WriteInt32(ReceiveCount);
      }
      if (TotalCount != 0) {
        output.WriteRawTag(88);
        output.WriteInt32(TotalCount);
      }
      if (NoticeId != 0) {
        output.WriteRawTag(96);
        output.WriteInt32(NoticeId);
      }
      params_.WriteTo(output, _repeated_params_codec);
      if (NewUsername.Length != 0) {
        output.WriteRawTag(114);
        output.WriteString(NewUsername);
      }
      if (NewNickname.Length != 0) {
        output.WriteRawTag(122);
        output.WriteString(NewNickname);
      }
      if (NewHeadimg != 0) {
        // From field 16 on, the tag no longer fits in one varint byte: (16 << 3) | 0 = 128 is
        // encoded as the two bytes 128, 1. This is why CalculateSize adds 2 for fields 16 to 18.
        output.WriteRawTag(128, 1);
        output.WriteInt32(NewHeadimg);
      }
      if (NewLevel != 0) {
        output.WriteRawTag(136, 1);
        output.WriteInt32(NewLevel);
      }
      if (NewScore != 0) {
        output.WriteRawTag(144, 1);
        output.WriteInt32(NewScore);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Mirrors WriteTo field by field. The constant is the tag's byte count and the Compute call
      // sizes the value. For example, MessageId = 5 adds 1 + 1 = 2 bytes, and Username = "abc"
      // adds 1 + (1 length byte + 3) = 5. A negative int32 is sign-extended and takes 10 bytes.
      int size = 0;
      if (MessageId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(MessageId);
      }
      if (Username.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Username);
      }
      if (Nickname.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Nickname);
      }
      if (Headimg != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Headimg);
      }
      if (CreateTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(CreateTime);
      }
      if (Content.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Content);
      }
      if (ChatType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) ChatType);
      }
      if (GemId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(GemId);
      }
      // The list's size already includes a tag and a length prefix for every item, so no constant
      // is added here.
      size += donatelist_.CalculateSize(_repeated_donatelist_codec);
      if (ReceiveCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ReceiveCount);
      }
      if (TotalCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(TotalCount);
      }
      if (NoticeId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(NoticeId);
      }
      size += params_.CalculateSize(_repeated_params_codec);
      if (NewUsername.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NewUsername);
      }
      if (NewNickname.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(NewNickname);
      }
      if (NewHeadimg != 0) {
        // Two bytes for the tag, matching the two-byte tag written in WriteTo.
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(NewHeadimg);
      }
      if (NewLevel != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(NewLevel);
      }
      if (NewScore != 0) {
        size += 2 + pb::CodedOutputStream.ComputeInt32Size(NewScore);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FamilyChatMsg other) {
      // Merging a null message changes nothing.
      if (other == null) {
        return;
      }
      // A scalar or string is copied only when the source holds a non-default value. Merging
      // therefore cannot reset a field to zero or empty; it keeps this message's current value
      // instead.
      if (other.MessageId != 0) {
        MessageId = other.MessageId;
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
      if (other.CreateTime != 0) {
        CreateTime = other.CreateTime;
      }
      if (other.Content.Length != 0) {
        Content = other.Content;
      }
      if (other.ChatType != 0) {
        ChatType = other.ChatType;
      }
      if (other.GemId != 0) {
        GemId = other.GemId;
      }
      // The lists are appended to, not replaced, so merging the same source twice doubles its
      // items.
      donatelist_.Add(other.donatelist_);
      if (other.ReceiveCount != 0) {
        ReceiveCount = other.ReceiveCount;
      }
      if (other.TotalCount != 0) {
        TotalCount = other.TotalCount;
      }
      if (other.NoticeId != 0) {
        NoticeId = other.NoticeId;
      }
      params_.Add(other.params_);
      if (other.NewUsername.Length != 0) {
        NewUsername = other.NewUsername;
      }
      if (other.NewNickname.Length != 0) {
        NewNickname = other.NewNickname;
      }
      if (other.NewHeadimg != 0) {
        NewHeadimg = other.NewHeadimg;
      }
      if (other.NewLevel != 0) {
        NewLevel = other.NewLevel;
      }
      if (other.NewScore != 0) {
        NewScore = other.NewScore;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. If a field repeats, the
      // last scalar value read wins and list items build up.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Tags with an unknown field number or wire type are skipped over and their data is
            // discarded. The message keeps no store of unknown fields, so WriteTo will not write
            // them again.
            input.SkipLastField();
            break;
          case 8: {
            MessageId = input.ReadInt32();
            break;
          }
          case 18: {
            Username = input.ReadString();
            break;
          }
          case 26: {
            Nickname = input.ReadString();
            break;
          }
          case 32: {
            Headimg = input.ReadInt32();
            break;
          }
          case 40: {
            CreateTime = input.ReadInt32();
            break;
          }
          case 50: {
            Content = input.ReadString();
            break;
          }
          case 56: {
            // The backing field is set directly, and the number read is cast without checking it,
            // so a value with no named ChatType member is kept as is.
            chatType_ = (global::Protobuf.ChatType) input.ReadEnum();
            break;
          }
          case 64: {
            GemId = input.ReadInt32();
            break;
          }
          case 74: {
            // Each tag-74 entry holds one length-prefixed FamilyDonateItemMsg, which is parsed and
            // appended to the list.
            donatelist_.AddEntriesFrom(input, _repeated_donatelist_codec);
            break;
          }
          case 80: {
            ReceiveCount = input.ReadInt32();
            break;
          }
          case 88: {
            TotalCount = input.ReadInt32();
            break;
          }
          case 96: {
            NoticeId = input.ReadInt32();
            break;
          }
          case 106: {
            params_.AddEntriesFrom(input, _repeated_params_codec);
            break;
          }
          case 114: {
            NewUsername = input.ReadString();
            break;
          }
          case 122: {
            NewNickname = input.ReadString();
            break;
          }
          // ReadTag decodes the two bytes 128, 1 into the single value 128, so this case matches
          // the two-byte tag that WriteTo writes for field 16.
          case 128: {
            NewHeadimg = input.ReadInt32();
            break;
          }
          case 136: {
            NewLevel = input.ReadInt32();
            break;
          }
          case 144: {
            NewScore = input.ReadInt32();
            break;
          }
        }
      }
    }

  }

}
