/*
 * Holds a message with int32 Errorcode, string Type, and int32 Cfgid, Count and Param1 as protobuf
 * fields 1 through 5. Parsing goes through Parser and MergeFrom(CodedInputStream), which dispatch
 * on tags. Writing goes through CalculateSize and WriteTo, which emit fields in ascending number
 * order and leave out zero or empty values. Type is field 2 here but field 1 in GMCommand_C2S, so
 * bytes of one type do not map field-for-field onto the other. Equality, hashing, cloning and
 * merging each cover all five fields.
 */
using System;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
namespace Protobuf {
  public sealed class GMCommand_S2C : IMessage<GMCommand_S2C>, IEquatable<GMCommand_S2C> {
    private static readonly MessageParser<GMCommand_S2C> _parser = new MessageParser<GMCommand_S2C>(() => new GMCommand_S2C());
    [DebuggerNonUserCode]
    public static MessageParser<GMCommand_S2C> Parser { get { return _parser; } }

    [DebuggerNonUserCode]
    public static Google.Protobuf.Reflection.MessageDescriptor Descriptor {
      // Takes the descriptor by its position (7) in GameReflection's message list, so it depends
      // on that list's declaration order.
      get { return global::Protobuf.GameReflection.Descriptor.MessageTypes[7]; }
    }

    [DebuggerNonUserCode]
    Google.Protobuf.Reflection.MessageDescriptor IMessage.Descriptor {
      get { return Descriptor; }
    }
    [DebuggerNonUserCode]
    public GMCommand_S2C() {
    }

    [DebuggerNonUserCode]
    public GMCommand_S2C(GMCommand_S2C other) : this() {
      // Copies all five fields directly; Type is an immutable string, so sharing the reference is
      // harmless.
      errorcode_ = other.errorcode_;
      type_ = other.type_;
      cfgid_ = other.cfgid_;
      count_ = other.count_;
      param1_ = other.param1_;
    }

    [DebuggerNonUserCode]
    public GMCommand_S2C Clone() {
      return new GMCommand_S2C(this);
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

    /// <summary>Field number for the "type" field.</summary>
    public const int TypeFieldNumber = 2;
    private string type_ = "";
    [DebuggerNonUserCode]
    public string Type {
      get { return type_; }
      set {
        // Null is rejected with ArgumentNullException, which keeps the Type.Length tests in
        // sizing, writing and merging from dereferencing null.
        type_ = ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "cfgid" field.</summary>
    public const int CfgidFieldNumber = 3;
    private int cfgid_;
    [DebuggerNonUserCode]
    public int Cfgid {
      get { return cfgid_; }
      set {
        cfgid_ = value;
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

    /// <summary>Field number for the "param1" field.</summary>
    public const int Param1FieldNumber = 5;
    private int param1_;
    [DebuggerNonUserCode]
    public int Param1 {
      get { return param1_; }
      set {
        param1_ = value;
      }
    }

    [DebuggerNonUserCode]
    public override bool Equals(object other) {
      // A non-GMCommand_S2C argument becomes null through `as` and compares unequal.
      return Equals(other as GMCommand_S2C);
    }

    [DebuggerNonUserCode]
    public bool Equals(GMCommand_S2C other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Errorcode != other.Errorcode) return false;
      if (Type != other.Type) return false;
      if (Cfgid != other.Cfgid) return false;
      if (Count != other.Count) return false;
      if (Param1 != other.Param1) return false;
      return true;
    }

    [DebuggerNonUserCode]
    public override int GetHashCode() {
      // Seeds with 1 and XORs in only the fields that differ from their defaults, which matches
      // Equals treating an unset field as 0 or "". An Errorcode of 0 adds nothing, so it hashes
      // the same as an absent Errorcode.
      int hash = 1;
      if (Errorcode != 0) {
        hash ^= Errorcode.GetHashCode();
      }
      if (Type.Length != 0) {
        hash ^= Type.GetHashCode();
      }
      if (Cfgid != 0) {
        hash ^= Cfgid.GetHashCode();
      }
      if (Count != 0) {
        hash ^= Count.GetHashCode();
      }
      if (Param1 != 0) {
        hash ^= Param1.GetHashCode();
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
        // Tag 8 is (1 << 3) | 0, field 1 as a varint. Type uses 18, which is (2 << 3) | 2 for a
        // length-delimited string, and tags 24, 32 and 40 are fields 3 to 5 as varints.
        output.WriteRawTag(8);
        output.WriteInt32(Errorcode);
      }
      if (Type.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(Type);
      }
      if (Cfgid != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(Cfgid);
      }
      if (Count != 0) {
        output.WriteRawTag(32);
        output.WriteInt32(Count);
      }
      if (Param1 != 0) {
        output.WriteRawTag(40);
        output.WriteInt32(Param1);
      }
    }

    [DebuggerNonUserCode]
    public int CalculateSize() {
      int size = 0;
      if (Errorcode != 0) {
        // Each present field costs one tag byte plus its value bytes. ComputeInt32Size
        // sign-extends negatives to ten bytes, so Errorcode -1 adds 11 bytes while Errorcode 1
        // adds 2. This total must match WriteTo byte for byte.
        size += 1 + CodedOutputStream.ComputeInt32Size(Errorcode);
      }
      if (Type.Length != 0) {
        size += 1 + CodedOutputStream.ComputeStringSize(Type);
      }
      if (Cfgid != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Cfgid);
      }
      if (Count != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Count);
      }
      if (Param1 != 0) {
        size += 1 + CodedOutputStream.ComputeInt32Size(Param1);
      }
      return size;
    }

    [DebuggerNonUserCode]
    public void MergeFrom(GMCommand_S2C other) {
      // Values from other win only where they are non-default; a zero Errorcode in other leaves
      // this instance's Errorcode as it was.
      if (other == null) {
        return;
      }
      if (other.Errorcode != 0) {
        Errorcode = other.Errorcode;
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
      if (other.Param1 != 0) {
        Param1 = other.Param1;
      }
    }

    [DebuggerNonUserCode]
    public void MergeFrom(CodedInputStream input) {
      uint tag;
      // Reads until ReadTag returns 0 at the end of the stream. Fields may arrive in any order,
      // and a repeated field keeps its last value.
      while ((tag = input.ReadTag()) != 0) {
      switch(tag) {
          default:
            // Any tag not listed, including a listed field number with another wire type, is
            // skipped without being stored, so it is lost if the message is written again.
            input.SkipLastField();
            break;
          case 8: {
            Errorcode = input.ReadInt32();
            break;
          }
          case 18: {
            Type = input.ReadString();
            break;
          }
          case 24: {
            Cfgid = input.ReadInt32();
            break;
          }
          case 32: {
            Count = input.ReadInt32();
            break;
          }
          case 40: {
            Param1 = input.ReadInt32();
            break;
          }
        }
      }
    }

  }
}
