/*
 * Holds a message with five int32 fields: Errorcode, Gemid, Level, Count and Money, numbered 1 to
 * 5. Decoding runs through Parser and MergeFrom(CodedInputStream), which assign a property for
 * each recognized tag. Encoding runs through CalculateSize, which totals the bytes, and WriteTo,
 * which emits them; both go in field-number order and skip zeros. Gemid and Level are fields 2 and
 * 3 here but fields 1 and 2 in LevelupGem_C2S, so the wire bytes of the two types do not line up.
 * Equals, GetHashCode, MergeFrom and the copy constructor each handle all five fields.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
namespace Protobuf {
  public sealed class LevelupGem_S2C : IMessage<LevelupGem_S2C>, IEquatable<LevelupGem_S2C> {
    private static readonly MessageParser<LevelupGem_S2C> _parser = new MessageParser<LevelupGem_S2C>(() => new LevelupGem_S2C());
    [DebuggerNonUserCode]
    public static MessageParser<LevelupGem_S2C> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Takes the descriptor by its position (9) in GameReflection's message list, so it depends
      // on that list's declaration order.
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[9]; }
    }

    [DebuggerNonUserCode]
    Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }
    [DebuggerNonUserCode]
    public LevelupGem_S2C() {
    }

    [DebuggerNonUserCode]
    public LevelupGem_S2C(LevelupGem_S2C other) : this() {
      // All five fields are ints, so copying them yields a fully independent instance.
      errorcode_ = other.errorcode_;
      gemid_ = other.gemid_;
      level_ = other.level_;
      count_ = other.count_;
      money_ = other.money_;
    }

    [DebuggerNonUserCode]
    public LevelupGem_S2C Clone() {
      return new LevelupGem_S2C(this);
    }

    /// <summary>Field number for the "errorcode" field.</summary>
    public const int ErrorcodeFieldNumber = 1;
    private int errorcode_;
    [DebuggerNonUserCode]
    public int Errorcode {
      get { return errorcode_; }
      set {
        errorcode_ = value;
      }
    }

    /// <summary>Field number for the "gemid" field.</summary>
    public const int GemidFieldNumber = 2;
    private int gemid_;
    [DebuggerNonUserCode]
    public int Gemid {
      get { return gemid_; }
      set {
        gemid_ = value;
      }
    }

    /// <summary>Field number for the "level" field.</summary>
    public const int LevelFieldNumber = 3;
    private int level_;
    [DebuggerNonUserCode]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    /// <summary>Field number for the "count" field.</summary>
    public const int CountFieldNumber = 4;
    private int count_;
    [DebuggerNonUserCode]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    /// <summary>Field number for the "money" field.</summary>
    public const int MoneyFieldNumber = 5;
    private int money_;
    [DebuggerNonUserCode]
    public int Money {
      get { return money_; }
      set {
        money_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as LevelupGem_S2C);
    }

    [DebuggerNonUserCode]
    public bool Equals(LevelupGem_S2C other) {
      // Returns false for null first, then short-circuits to true for the same instance before
      // comparing the fields one by one.
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Errorcode != other.Errorcode) return false;
      if (Gemid != other.Gemid) return false;
      if (Level != other.Level) return false;
      if (Count != other.Count) return false;
      if (Money != other.Money) return false;
      return true;
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      // XORs every non-zero field onto 1, which matches Equals, where 0 means absent. Matching
      // values cancel: Count 10 with Money 10 contributes nothing, leaving the other fields to set
      // the hash.
      int hash = 1;
      if (Errorcode != 0) {
        hash ^= Errorcode.GetHashCode();
      }
      if (Gemid != 0) {
        hash ^= Gemid.GetHashCode();
      }
      if (Level != 0) {
        hash ^= Level.GetHashCode();
      }
      if (Count != 0) {
        hash ^= Count.GetHashCode();
      }
      if (Money != 0) {
        hash ^= Money.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(CodedOutputStream output) {
      if (Errorcode != 0) {
        // Tags 8, 16, 24, 32 and 40 are (n << 3) | 0 for fields n = 1 to 5, each an int32 varint.
        // The order of the writes matches the field numbers.
        output.WriteRawTag(8);
        output.WriteInt32(Errorcode);
      }
      if (Gemid != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Gemid);
      }
      if (Level != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Level);
      }
      if (Count != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Count);
      }
      if (Money != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Money);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      // Each non-zero field adds one tag byte and its varint size. Money 1000 needs 2 bytes,
      // giving 3 in all, and a negative Errorcode needs 10, giving 11. This total must agree with
      // WriteTo.
      if (Errorcode != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Errorcode);
      }
      if (Gemid != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Gemid);
      }
      if (Level != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Level);
      }
      if (Count != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Count);
      }
      if (Money != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Money);
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(LevelupGem_S2C other) {
      // Ignores a null source. Copies only non-zero fields, so a 0 in other never replaces a value
      // already held here.
      if (other == null) {
        return;
      }
      if (other.Errorcode != 0) {
        Errorcode = other.Errorcode;
      }
      if (other.Gemid != 0) {
        Gemid = other.Gemid;
      }
      if (other.Level != 0) {
        Level = other.Level;
      }
      if (other.Count != 0) {
        Count = other.Count;
      }
      if (other.Money != 0) {
        Money = other.Money;
      }
    }

    [DebuggerNonUserCode]
    public void MergeFrom(CodedInputStream input) {
      uint tag;
      // Runs until ReadTag yields 0 at the end of input. Fields may come in any order, a repeated
      // field keeps its last value, and an explicit 0 read here does overwrite.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any other tag, including a known field number with a non-varint wire type, is
            // skipped and discarded.
            input.SkipLastField();
            break;
          case 8: {
            Errorcode = input.ReadInt32();
            break;
          }
          case 16: {
            Gemid = input.ReadInt32();
            break;
          }
          case 24: {
            Level = input.ReadInt32();
            break;
          }
          case 32: {
            Count = input.ReadInt32();
            break;
          }
          case 40: {
            Money = input.ReadInt32();
            break;
          }
        }
      }
    }

  }
}
