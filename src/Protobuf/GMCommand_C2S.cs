/*
 * Holds a message with a string Type and two int32 values, Cfgid and Count, stored as protobuf
 * fields 1, 2 and 3. Parser creates empty instances that MergeFrom(CodedInputStream) fills from
 * wire bytes. WriteTo and CalculateSize go through the same fields in the same order and skip any
 * field still at its default, so an all-default message encodes to zero bytes. Equals,
 * GetHashCode, MergeFrom and the copy constructor each list all three fields, so a new field has
 * to be added to every one of them.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
namespace Protobuf {
  public sealed class GMCommand_C2S : IMessage<GMCommand_C2S>, IEquatable<GMCommand_C2S> {
    private static readonly MessageParser<GMCommand_C2S> _parser = new MessageParser<GMCommand_C2S>(() => new GMCommand_C2S());
    [DebuggerNonUserCode]
    public static MessageParser<GMCommand_C2S> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Takes the descriptor by its position (6) in GameReflection's message list, so it depends
      // on the order messages are declared there.
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[6]; }
    }

    [DebuggerNonUserCode]
    Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }
    [DebuggerNonUserCode]
    public GMCommand_C2S() {
    }

    [DebuggerNonUserCode]
    public GMCommand_C2S(GMCommand_C2S other) : this() {
      // A field-by-field copy is a full clone here: the only reference field is an immutable
      // string.
      type_ = other.type_;
      cfgid_ = other.cfgid_;
      count_ = other.count_;
    }

    [DebuggerNonUserCode]
    public GMCommand_C2S Clone() {
      return new GMCommand_C2S(this);
    }

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 1;
    private string type_ = "";
    [DebuggerNonUserCode]
    public string Type {
      get { return type_; }
      set {
        // CheckNotNull throws ArgumentNullException on null, so Type is never null and the Length
        // checks below cannot fail; to clear it, assign an empty string.
        type_ = ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "cfgid" field.</summary>
    public const int CfgidFieldNumber = 2;
    private int cfgid_;
    [DebuggerNonUserCode]
    public int Cfgid {
      get { return cfgid_; }
      set {
        cfgid_ = value;
      }
    }

    /// <summary>Field number for the "count" field.</summary>
    public const int CountFieldNumber = 3;
    private int count_;
    [DebuggerNonUserCode]
    public int Count {
      get { return count_; }
      set {
        count_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      // The `as` cast yields null for any other type, so the typed Equals returns false for it.
      return Equals(other as GMCommand_C2S);
    }

    [DebuggerNonUserCode]
    public bool Equals(GMCommand_C2S other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Type != other.Type) return false;
      if (Cfgid != other.Cfgid) return false;
      if (Count != other.Count) return false;
      return true;
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      // XORs the non-default fields onto a seed of 1; skipping defaults keeps equal messages at
      // equal hashes. Equal values cancel out: Cfgid 5 with Count 5 hashes to 1, the same as an
      // empty message.
      int hash = 1;
      if (Type.Length != 0) {
        hash ^= Type.GetHashCode();
      }
      if (Cfgid != 0) {
        hash ^= Cfgid.GetHashCode();
      }
      if (Count != 0) {
        hash ^= Count.GetHashCode();
      }
      return hash;
    }

    [DebuggerNonUserCode]
    public override string ToString() {
      return JsonFormatter.ToDiagnosticString(this);
    }

    [DebuggerNonUserCode]
    public void WriteTo(CodedOutputStream output) {
      if (Type.Length != 0) {
        // Tag 10 is (1 << 3) | 2, which is field 1 with wire type 2 (length-delimited). Tags 16
        // and 24 are fields 2 and 3 with wire type 0 (varint).
        output.WriteRawTag(10);
        output.WriteString(Type);
      }
      if (Cfgid != 0) {
        output.WriteRawTag(16);
        output.WriteInt32(Cfgid);
      }
      if (Count != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Count);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (Type.Length != 0) {
        // Each present field adds one tag byte, because tags for field numbers up to 15 fit in one
        // varint byte. The string size includes its length prefix, so "add" costs 1 + 1 + 3 = 5
        // bytes. This sum must match what WriteTo emits.
        size += 1 + CodedOutputStream.ComputeStringSize(Type);
      }
      if (Cfgid != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Cfgid);
      }
      if (Count != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Count);
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(GMCommand_C2S other) {
      // A null source leaves this unchanged. Only non-default values overwrite, so a merge can
      // never reset a field to 0 or "".
      if (other == null) {
        return;
      }
      if (other.Type.Length != 0) {
        Type = other.Type;
      }
      if (other.Cfgid != 0) {
        Cfgid = other.Cfgid;
      }
      if (other.Count != 0) {
        Count = other.Count;
      }
    }

    [DebuggerNonUserCode]
    public void MergeFrom(CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. A field seen twice keeps the
      // last value, and an explicit zero on the wire does overwrite, unlike the message merge
      // above.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Unknown tags are skipped and not stored, so re-serializing drops them. This includes
            // a known field number with an unexpected wire type, such as field 2 sent as tag 18.
            input.SkipLastField();
            break;
          case 10: {
            Type = input.ReadString();
            break;
          }
          case 16: {
            Cfgid = input.ReadInt32();
            break;
          }
          case 24: {
            Count = input.ReadInt32();
            break;
          }
        }
      }
    }

  }
}
