/*
 * Declares the protobuf messages for the family score shop. There is a field-less listing request
 * and its reply, which holds an error code, a repeated list of StoreItemMsg and an expiry value.
 * There is also a purchase request holding one shop id, and its reply with error code, shop id,
 * expiry, family score and buy count. In each class the static Parser creates an empty instance
 * that MergeFrom(CodedInputStream) fills tag by tag. WriteTo emits only non-default fields in
 * field-number order, and CalculateSize counts exactly those bytes. Clone, Equals and GetHashCode
 * cover the same fields, and Descriptor fetches the message's entry by fixed position from
 * GameReflection.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protobuf {
  
  /// <summary>
  /// Carries no fields at all. WriteTo emits nothing, so the encoded message is zero bytes long,
  /// and every instance equals every other.
  /// </summary>
  public sealed class FamilyGetScoreShop_C2S : pb::IMessage<FamilyGetScoreShop_C2S> {
    /// <summary>
    /// A shared parser whose factory makes a fresh empty instance for each parse, which
    /// MergeFrom(CodedInputStream) then fills.
    /// </summary>
    private static readonly pb::MessageParser<FamilyGetScoreShop_C2S> _parser = new pb::MessageParser<FamilyGetScoreShop_C2S>(() => new FamilyGetScoreShop_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FamilyGetScoreShop_C2S> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      // The lookup is by position, so 77 is valid only while this message keeps that place in
      // GameReflection's MessageTypes list. The classes below use 78, 79 and 80 the same way.
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[77]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      // The IMessage interface member returns the same static descriptor, so reflection through an
      // instance and through the type agree.
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyGetScoreShop_C2S() {
    }

    /// <summary>
    /// The copy constructor has nothing to copy, but Clone still returns a distinct object.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyGetScoreShop_C2S(FamilyGetScoreShop_C2S other) : this() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyGetScoreShop_C2S Clone() {
      return new FamilyGetScoreShop_C2S(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FamilyGetScoreShop_C2S);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FamilyGetScoreShop_C2S other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // With no fields to compare, any non-null instance of this type is equal to this one.
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      // The hash is the constant 1 for every instance, which stays consistent with Equals treating
      // all instances as equal.
      int hash = 1;
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      // Formats the message as JSON text through the protobuf JsonFormatter, for logging and
      // debugging rather than for the wire.
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      // Returns 0, matching the zero bytes that WriteTo emits.
      int size = 0;
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FamilyGetScoreShop_C2S other) {
      if (other == null) {
        return;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        // No tag is known to this type, so each field is skipped. Any data sent with this message
        // is read past and dropped instead of causing an error.
        input.SkipLastField();
      }
    }
  }
}
namespace Protobuf {
  
  /// <summary>
  /// Reply to the listing request. Fields 1 (errorcode) and 3 (expireTime) are int32 varints, and
  /// field 2 (items) is a repeated embedded StoreItemMsg.
  /// </summary>
  public sealed class FamilyGetScoreShop_S2C : pb::IMessage<FamilyGetScoreShop_S2C> {
    private static readonly pb::MessageParser<FamilyGetScoreShop_S2C> _parser = new pb::MessageParser<FamilyGetScoreShop_S2C>(() => new FamilyGetScoreShop_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FamilyGetScoreShop_S2C> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[78]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyGetScoreShop_S2C() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyGetScoreShop_S2C(FamilyGetScoreShop_S2C other) : this() {
      errorcode_ = other.errorcode_;
      // The item list is cloned rather than shared, so adding to or clearing Items on the copy
      // leaves the original's list unchanged.
      items_ = other.items_.Clone();
      expireTime_ = other.expireTime_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyGetScoreShop_S2C Clone() {
      return new FamilyGetScoreShop_S2C(this);
    }

    /// <summary>Field number for the "errorcode" field.</summary>
    public const int ErrorcodeFieldNumber = 1;
    private int errorcode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Errorcode {
      get { return errorcode_; }
      set {
        errorcode_ = value;
      }
    }

    /// <summary>Field number for the "items" field.</summary>
    public const int ItemsFieldNumber = 2;
    /// <summary>
    /// Tag 18 is field 2 shifted left three bits, combined with wire type 2 (length-delimited): (2
    /// &lt;&lt; 3) | 2 = 18. The codec writes each item with this tag and a length prefix, and
    /// parses items with StoreItemMsg.Parser.
    /// </summary>
    private static readonly pb::FieldCodec<global::Protobuf.StoreItemMsg> _repeated_items_codec
        = pb::FieldCodec.ForMessage(18, global::Protobuf.StoreItemMsg.Parser);
    /// <summary>
    /// The field is readonly and exposed without a setter, so callers fill Items in place with Add
    /// or Clear. The list object itself is never replaced.
    /// </summary>
    private readonly pbc::RepeatedField<global::Protobuf.StoreItemMsg> items_ = new pbc::RepeatedField<global::Protobuf.StoreItemMsg>();
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public pbc::RepeatedField<global::Protobuf.StoreItemMsg> Items {
      get { return items_; }
    }

    /// <summary>Field number for the "expireTime" field.</summary>
    public const int ExpireTimeFieldNumber = 3;
    /// <summary>
    /// Stored as a plain int32 with no unit given in this class. A value of 0 is treated as absent
    /// when writing and merging.
    /// </summary>
    private int expireTime_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ExpireTime {
      get { return expireTime_; }
      set {
        expireTime_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FamilyGetScoreShop_S2C);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FamilyGetScoreShop_S2C other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Errorcode != other.Errorcode) return false;
      // RepeatedField equality compares items pairwise in order, so the same items in a different
      // order make the messages unequal.
      if(!items_.Equals(other.items_)) return false;
      if (ExpireTime != other.ExpireTime) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (Errorcode != 0) hash ^= Errorcode.GetHashCode();
      // Zero scalars are skipped, so a default value adds nothing, and the item list's hash is
      // always mixed in. Equal messages therefore hash alike.
      hash ^= items_.GetHashCode();
      if (ExpireTime != 0) hash ^= ExpireTime.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A zero scalar is not written, so a reader sees 0 either way. Tag 8 is (1 << 3) | 0: field
      // 1 with the varint wire type.
      if (Errorcode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Errorcode);
      }
      // Writes one tag-18 record per item, in list order. An empty list writes nothing.
      items_.WriteTo(output, _repeated_items_codec);
      if (ExpireTime != 0) {
        // Tag 24 is (3 << 3) | 0: field 3 as a varint.
        output.WriteRawTag(24);
        output.WriteInt32(ExpireTime);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (Errorcode != 0) {
        // One byte goes to the tag, since every tag here is below 128, plus the varint length of
        // the value. Errorcode 5 takes 1 + 1 = 2 bytes and 300 takes 1 + 2 = 3. A negative value
        // is sign-extended to ten varint bytes, so -1 takes 11. This total has to equal what
        // WriteTo emits.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Errorcode);
      }
      size += items_.CalculateSize(_repeated_items_codec);
      if (ExpireTime != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ExpireTime);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FamilyGetScoreShop_S2C other) {
      if (other == null) {
        return;
      }
      // Only non-zero values overwrite, so merging cannot reset a field to 0. Merging an Errorcode
      // of 0 keeps the current code.
      if (other.Errorcode != 0) {
        Errorcode = other.Errorcode;
      }
      // Items are appended after the existing ones rather than replacing them. Merging a message
      // with 2 items into one with 3 leaves 5.
      items_.Add(other.items_);
      if (other.ExpireTime != 0) {
        ExpireTime = other.ExpireTime;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of the input, which ends the loop. Fields may arrive in any
      // order, and a repeated scalar tag overwrites the value read earlier.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Unknown tags are skipped rather than treated as errors. This includes a known field
            // sent with a different wire type, such as tag 10 for field 1.
            input.SkipLastField();
            break;
          case 8: {
            Errorcode = input.ReadInt32();
            break;
          }
          case 18: {
            // Each tag-18 record adds one StoreItemMsg, so items spread across several records
            // accumulate in arrival order.
            items_.AddEntriesFrom(input, _repeated_items_codec);
            break;
          }
          case 24: {
            ExpireTime = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
namespace Protobuf {
  
  /// <summary>
  /// Purchase request with a single int32 field, scoreshopId, as field 1.
  /// </summary>
  public sealed class FamilyBuyScoreShop_C2S : pb::IMessage<FamilyBuyScoreShop_C2S> {
    private static readonly pb::MessageParser<FamilyBuyScoreShop_C2S> _parser = new pb::MessageParser<FamilyBuyScoreShop_C2S>(() => new FamilyBuyScoreShop_C2S());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FamilyBuyScoreShop_C2S> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[79]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyBuyScoreShop_C2S() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyBuyScoreShop_C2S(FamilyBuyScoreShop_C2S other) : this() {
      scoreshopId_ = other.scoreshopId_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyBuyScoreShop_C2S Clone() {
      return new FamilyBuyScoreShop_C2S(this);
    }

    /// <summary>Field number for the "scoreshopId" field.</summary>
    public const int ScoreshopIdFieldNumber = 1;
    private int scoreshopId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScoreshopId {
      get { return scoreshopId_; }
      set {
        scoreshopId_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FamilyBuyScoreShop_C2S);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FamilyBuyScoreShop_C2S other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (ScoreshopId != other.ScoreshopId) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (ScoreshopId != 0) hash ^= ScoreshopId.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A ScoreshopId of 0 is not written, so an id of 0 and an unset id produce the same empty
      // message. With id 7 the bytes are 8, 7.
      if (ScoreshopId != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(ScoreshopId);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (ScoreshopId != 0) {
        // ScoreshopId 200 needs a two-byte varint, so the size is 1 + 2 = 3.
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScoreshopId);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FamilyBuyScoreShop_C2S other) {
      if (other == null) {
        return;
      }
      // As in the other messages, an incoming 0 leaves the current id in place.
      if (other.ScoreshopId != 0) {
        ScoreshopId = other.ScoreshopId;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            ScoreshopId = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
namespace Protobuf {
  
  /// <summary>
  /// Purchase reply with five int32 fields numbered 1 to 5, each a varint written only when
  /// non-zero.
  /// </summary>
  public sealed class FamilyBuyScoreShop_S2C : pb::IMessage<FamilyBuyScoreShop_S2C> {
    private static readonly pb::MessageParser<FamilyBuyScoreShop_S2C> _parser = new pb::MessageParser<FamilyBuyScoreShop_S2C>(() => new FamilyBuyScoreShop_S2C());
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pb::MessageParser<FamilyBuyScoreShop_S2C> Parser { get { return _parser; } }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static pbr::MessageDescriptor Descriptor {
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[80]; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyBuyScoreShop_S2C() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyBuyScoreShop_S2C(FamilyBuyScoreShop_S2C other) : this() {
      // All five fields are plain ints, so copying them one by one gives a fully independent copy.
      errorcode_ = other.errorcode_;
      scoreshopId_ = other.scoreshopId_;
      scoreshopExpired_ = other.scoreshopExpired_;
      familyScore_ = other.familyScore_;
      buyCount_ = other.buyCount_;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public FamilyBuyScoreShop_S2C Clone() {
      return new FamilyBuyScoreShop_S2C(this);
    }

    /// <summary>Field number for the "errorcode" field.</summary>
    public const int ErrorcodeFieldNumber = 1;
    private int errorcode_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int Errorcode {
      get { return errorcode_; }
      set {
        errorcode_ = value;
      }
    }

    /// <summary>Field number for the "scoreshopId" field.</summary>
    public const int ScoreshopIdFieldNumber = 2;
    private int scoreshopId_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScoreshopId {
      get { return scoreshopId_; }
      set {
        scoreshopId_ = value;
      }
    }

    /// <summary>Field number for the "scoreshopExpired" field.</summary>
    public const int ScoreshopExpiredFieldNumber = 3;
    private int scoreshopExpired_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int ScoreshopExpired {
      get { return scoreshopExpired_; }
      set {
        scoreshopExpired_ = value;
      }
    }

    /// <summary>Field number for the "familyScore" field.</summary>
    public const int FamilyScoreFieldNumber = 4;
    private int familyScore_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int FamilyScore {
      get { return familyScore_; }
      set {
        familyScore_ = value;
      }
    }

    /// <summary>Field number for the "buyCount" field.</summary>
    public const int BuyCountFieldNumber = 5;
    private int buyCount_;
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int BuyCount {
      get { return buyCount_; }
      set {
        buyCount_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as FamilyBuyScoreShop_S2C);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(FamilyBuyScoreShop_S2C other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Errorcode != other.Errorcode) return false;
      if (ScoreshopId != other.ScoreshopId) return false;
      if (ScoreshopExpired != other.ScoreshopExpired) return false;
      if (FamilyScore != other.FamilyScore) return false;
      if (BuyCount != other.BuyCount) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // int32.GetHashCode returns the value itself, so the fields combine by plain XOR. Errorcode
      // 2 with ScoreshopId 2 gives 1 ^ 2 ^ 2 = 1, the same as an all-zero message. Such collisions
      // are allowed because Equals still tells the messages apart.
      if (Errorcode != 0) hash ^= Errorcode.GetHashCode();
      if (ScoreshopId != 0) hash ^= ScoreshopId.GetHashCode();
      if (ScoreshopExpired != 0) hash ^= ScoreshopExpired.GetHashCode();
      if (FamilyScore != 0) hash ^= FamilyScore.GetHashCode();
      if (BuyCount != 0) hash ^= BuyCount.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // Fields go out in field-number order, with tags (n << 3) | 0, giving 8, 16, 24, 32 and 40
      // for fields 1 to 5.
      if (Errorcode != 0) {
        output.WriteRawTag(8);
        output.WriteInt32(Errorcode);
      }
      if (ScoreshopId != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(ScoreshopId);
      }
      if (ScoreshopExpired != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(ScoreshopExpired);
      }
      if (FamilyScore != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(FamilyScore);
      }
      if (BuyCount != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(BuyCount);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // Each non-zero field adds one tag byte plus its varint length. A reply with ScoreshopId 3
      // and FamilyScore 1000, all else 0, totals (1 + 1) + (1 + 2) = 5 bytes.
      if (Errorcode != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(Errorcode);
      }
      if (ScoreshopId != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScoreshopId);
      }
      if (ScoreshopExpired != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(ScoreshopExpired);
      }
      if (FamilyScore != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(FamilyScore);
      }
      if (BuyCount != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(BuyCount);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(FamilyBuyScoreShop_S2C other) {
      if (other == null) {
        return;
      }
      // Zero means absent here too, so merging cannot bring a score or count back to 0.
      if (other.Errorcode != 0) {
        Errorcode = other.Errorcode;
      }
      if (other.ScoreshopId != 0) {
        ScoreshopId = other.ScoreshopId;
      }
      if (other.ScoreshopExpired != 0) {
        ScoreshopExpired = other.ScoreshopExpired;
      }
      if (other.FamilyScore != 0) {
        FamilyScore = other.FamilyScore;
      }
      if (other.BuyCount != 0) {
        BuyCount = other.BuyCount;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            // Tags this class does not declare are read past and discarded.
            input.SkipLastField();
            break;
          case 8: {
            Errorcode = input.ReadInt32();
            break;
          }
          case 16: {
            ScoreshopId = input.ReadInt32();
            break;
          }
          case 24: {
            ScoreshopExpired = input.ReadInt32();
            break;
          }
          case 32: {
            FamilyScore = input.ReadInt32();
            break;
          }
          case 40: {
            // Tag 40 is field 5, buyCount. As with every case here, a later occurrence of the same
            // tag overwrites the value read earlier.
            BuyCount = input.ReadInt32();
            break;
          }
        }
      }
    }
  }
}
