/*
 * Holds a message with two int32 values, Start and Limit, as protobuf fields 1 and 2. Parser and
 * MergeFrom(CodedInputStream) decode it, and CalculateSize and WriteTo encode it, omitting either
 * field while it is 0. A Start of 0 therefore sends nothing and reads back the same as a Start
 * never set. Equals, GetHashCode, Clone and MergeFrom(GetFriendList_C2S) all work over exactly
 * these two fields.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
namespace Protobuf {
  public sealed class GetFriendList_C2S : IMessage<GetFriendList_C2S>, IEquatable<GetFriendList_C2S> {
    private static readonly MessageParser<GetFriendList_C2S> _parser = new MessageParser<GetFriendList_C2S>(() => new GetFriendList_C2S());
    [DebuggerNonUserCode]
    public static MessageParser<GetFriendList_C2S> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Takes the descriptor by its position (10) in GameReflection's message list, so it depends
      // on that list's order.
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[10]; }
    }

    [DebuggerNonUserCode]
    Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }
    [DebuggerNonUserCode]
    public GetFriendList_C2S() {
    }

    [DebuggerNonUserCode]
    public GetFriendList_C2S(GetFriendList_C2S other) : this() {
      // Both fields are ints, so this copy leaves nothing shared with the source.
      start_ = other.start_;
      limit_ = other.limit_;
    }

    [DebuggerNonUserCode]
    public GetFriendList_C2S Clone() {
      return new GetFriendList_C2S(this);
    }

    /// <summary>Field number for the "start" field.</summary>
    public const int StartFieldNumber = 1;
    private int start_;
    [DebuggerNonUserCode]
    public int Start {
      get { return start_; }
      set {
        start_ = value;
      }
    }

    /// <summary>Field number for the "limit" field.</summary>
    public const int LimitFieldNumber = 2;
    private int limit_;
    [DebuggerNonUserCode]
    public int Limit {
      get { return limit_; }
      set {
        limit_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      return Equals(other as GetFriendList_C2S);
    }

    [DebuggerNonUserCode]
    public bool Equals(GetFriendList_C2S other) {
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

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      // XOR of non-zero fields over a seed of 1. Start 3 with Limit 3 cancels to 1, the same hash
      // as an empty message, though Equals still tells them apart.
      int hash = 1;
      if (Start != 0) {
        hash ^= Start.GetHashCode();
      }
      if (Limit != 0) {
        hash ^= Limit.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(CodedOutputStream output) {
      if (Start != 0) {
        // Tag 8 is (1 << 3) | 0 and tag 16 is (2 << 3) | 0: fields 1 and 2, each encoded as a
        // varint.
        output.WriteRawTag(8);
        output.WriteInt32(Start);
      }
      if (Limit != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Limit);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (Start != 0) {
        // Adds one tag byte per non-zero field plus the varint length. For example, Start 200
        // takes 2 value bytes, giving 3, and Limit -1 takes 10, giving 11, since negative int32s
        // are sign-extended.
        size += 1 + CodedOutputStream.ComputeInt32Size(Start);
      }
      if (Limit != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Limit);
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(GetFriendList_C2S other) {
      // A null source is ignored. Zero values in other cannot overwrite, so a merge never lowers
      // Start or Limit back to 0.
      if (other == null) {
        return;
      }
      if (other.Start != 0) {
        Start = other.Start;
      }
      if (other.Limit != 0) {
        Limit = other.Limit;
      }
    }

    [DebuggerNonUserCode]
    public void MergeFrom(CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 when the input is exhausted, which stops the loop. A duplicated field
      // keeps its last value, and an explicit 0 on the wire does overwrite.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unrecognized tags are consumed and dropped, not kept for later re-serialization.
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
