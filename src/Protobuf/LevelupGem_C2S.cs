/*
 * Holds a message with two int32 values, Gemid and Level, as protobuf fields 1 and 2. Parser and
 * MergeFrom(CodedInputStream) read it from the wire, and CalculateSize and WriteTo write it back.
 * Each of these skips a field whose value is 0, so 0 and "not sent" cannot be told apart. Equals,
 * GetHashCode, the copy constructor and MergeFrom(LevelupGem_C2S) compare or copy exactly these
 * two fields.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
namespace Protobuf {
  public sealed class LevelupGem_C2S : IMessage<LevelupGem_C2S>, IEquatable<LevelupGem_C2S> {
    private static readonly MessageParser<LevelupGem_C2S> _parser = new MessageParser<LevelupGem_C2S>(() => new LevelupGem_C2S());
    [DebuggerNonUserCode]
    public static MessageParser<LevelupGem_C2S> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Takes the descriptor by its position (8) in GameReflection's message list, so it depends
      // on that list's order.
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[8]; }
    }

    [DebuggerNonUserCode]
    Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }
    [DebuggerNonUserCode]
    public LevelupGem_C2S() {
    }

    [DebuggerNonUserCode]
    public LevelupGem_C2S(LevelupGem_C2S other) : this() {
      // Both fields are value types, so the clone shares no state with the source.
      gemid_ = other.gemid_;
      level_ = other.level_;
    }

    [DebuggerNonUserCode]
    public LevelupGem_C2S Clone() {
      return new LevelupGem_C2S(this);
    }

    /// <summary>Field number for the "gemid" field.</summary>
    public const int GemidFieldNumber = 1;
    private int gemid_;
    [DebuggerNonUserCode]
    public int Gemid {
      get { return gemid_; }
      set {
        gemid_ = value;
      }
    }

    /// <summary>Field number for the "level" field.</summary>
    public const int LevelFieldNumber = 2;
    private int level_;
    [DebuggerNonUserCode]
    public int Level {
      get { return level_; }
      set {
        level_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as LevelupGem_C2S);
    }

    [DebuggerNonUserCode]
    public bool Equals(LevelupGem_C2S other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Gemid != other.Gemid) return false;
      if (Level != other.Level) return false;
      return true;
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      // Starts at 1 and XORs each non-zero field. A message with both fields 0 hashes to 1, and
      // Gemid 4 with Level 4 also hashes to 1.
      int hash = 1;
      if (Gemid != 0) {
        hash ^= Gemid.GetHashCode();
      }
      if (Level != 0) {
        hash ^= Level.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(CodedOutputStream output) {
      if (Gemid != 0) {
        // Tag 8 is field 1 with wire type 0, (1 << 3) | 0, and tag 16 is field 2 the same way.
        output.WriteRawTag(8);
        output.WriteInt32(Gemid);
      }
      if (Level != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Level);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (Gemid != 0) {
        // One tag byte plus the varint width per non-zero field. Gemid 1 gives 2 bytes and Gemid
        // 128 gives 3, since 128 needs a second varint byte. WriteTo must emit exactly this many
        // bytes.
        size += 1 + CodedOutputStream.ComputeInt32Size(Gemid);
      }
      if (Level != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Level);
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(LevelupGem_C2S other) {
      // A null source is a no-op. Only non-zero values are copied, so a merge cannot set Gemid or
      // Level to 0.
      if (other == null) {
        return;
      }
      if (other.Gemid != 0) {
        Gemid = other.Gemid;
      }
      if (other.Level != 0) {
        Level = other.Level;
      }
    }

    [DebuggerNonUserCode]
    public void MergeFrom(CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input. When a field appears more than once, the last read
      // value wins.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are skipped via SkipLastField and not retained.
            input.SkipLastField();
            break;
          case 8: {
            Gemid = input.ReadInt32();
            break;
          }
          case 16: {
            Level = input.ReadInt32();
            break;
          }
        }
      }
    }

  }
}
