#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Protobuf
{
  public static class OpcodeReflection
  {
    #region Descriptor
    /// <summary>
    /// Set exactly once, by the static constructor; nothing else in the class writes it.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    public static pbr::FileDescriptor Descriptor
    {
        // Never null when read from outside the class, because C# runs the static constructor
        // before the first access to any static member.
        get { return descriptor; }
    }

    static OpcodeReflection()
    {
      // The chunks are joined in order before Base64 decoding, so editing or reordering any chunk
      // changes the bytes and breaks parsing. Malformed text throws FormatException here, which
      // callers see as a TypeInitializationException on first use of the class.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "CgxvcGNvZGUucHJvdG8SCHByb3RvYnVmKt8PCgZPcGNvZGUSCQoFQmVnaW4Q",
            "ABIOCglMb2dpbl9DMlMQ0Q8SDgoJTG9naW5fUzJDENIPEhUKEFNldEdlbURl",
            "Y2tJZF9DMlMQ0w8SFQoQU2V0R2VtRGVja0lkX1MyQxDUDxIUCg9Nb3ZlR2Vt",
            "RGVja19DMlMQ1Q8SFAoPTW92ZUdlbURlY2tfUzJDENYPEhIKDUdNQ29tbWFu",
            "ZF9DMlMQ1w8SEgoNR01Db21tYW5kX1MyQxDYDxITCg5MZXZlbHVwR2VtX0My",
            "UxDZDxITCg5MZXZlbHVwR2VtX1MyQxDaDxIWChFHZXRGcmllbmRMaXN0X0My",
            "UxDbDxIWChFHZXRGcmllbmRMaXN0X1MyQxDcDxIVChBHZXRCbG9ja0xpc3Rf",
            "QzJTEN0PEhUKEEdldEJsb2NrTGlzdF9TMkMQ3g8SEwoORmluZEZyaWVuZF9D",
            "MlMQ3w8SEwoORmluZEZyaWVuZF9TMkMQ4A8SHQoYR2V0RnJpZW5kUmVxdWVz",
            "dExpc3RfQzJTEOEPEh0KGEdldEZyaWVuZFJlcXVlc3RMaXN0X1MyQxDiDxIW",
            "ChFGcmllbmRSZXF1ZXN0X0MyUxDjDxIWChFGcmllbmRSZXF1ZXN0X1MyQxDk",
            "DxIVChBGcmllbmREZWxldGVfQzJTEOUPEhUKEEZyaWVuZERlbGV0ZV9TMkMQ",
            "5g8SFAoPRnJpZW5kQmxvY2tfQzJTEOcPEhQKD0ZyaWVuZEJsb2NrX1MyQxDo",
            "DxISCg1GcmllbmRBZGRfQzJTEOkPEhIKDUZyaWVuZEFkZF9TMkMQ6g8SHAoX",
            "RnJpZW5kQWNjZXB0UmVxdWVzdF9DMlMQ6w8SHAoXRnJpZW5kQWNjZXB0UmVx",
            "dWVzdF9TMkMQ7A8SGwoWR2V0UmVjb21tZW5kRnJpZW5kX0MyUxDtDxIbChZH",
            "ZXRSZWNvbW1lbmRGcmllbmRfUzJDEO4PEhQKD1NldE5pY2tOYW1lX0MyUxDv",
            "DxIUCg9TZXROaWNrTmFtZV9TMkMQ8A8SGgoVUHVzaEZyaWVuZFJlcXVlc3Rf",
            "UzJDEPEPEhkKFEdldFN0b3JlSXRlbUxpc3RfQzJTEPIPEhkKFEdldFN0b3Jl",
            "SXRlbUxpc3RfUzJDEPMPEhUKEEJ1eVN0b3JlSXRlbV9DMlMQ9A8SFQoQQnV5",
            "U3RvcmVJdGVtX1MyQxD1DxIWChFHZXRCYXR0bGVQYXNzX0MyUxD2DxIWChFH",
            "ZXRCYXR0bGVQYXNzX1MyQxD3DxIWChFCdXlCYXR0bGVQYXNzX0MyUxD4DxIW",
            "ChFCdXlCYXR0bGVQYXNzX1MyQxD5DxIbChZUYWtlQmF0dGxlUGFzc0l0ZW1f",
            "QzJTEPoPEhsKFlRha2VCYXR0bGVQYXNzSXRlbV9TMkMQ+w8SGwoWQnV5QmF0",
            "dGxlUGFzc0xldmVsX0MyUxD8DxIbChZCdXlCYXR0bGVQYXNzTGV2ZWxfUzJD",
            "EP0PEhcKElVuTG9ja0FyZW5hQm94X0MyUxD+DxIXChJVbkxvY2tBcmVuYUJv",
            "eF9TMkMQ/w8SFQoQVGFrZUFyZW5hQm94X0MyUxCAEBIVChBUYWtlQXJlbmFC",
            "b3hfUzJDEIEQEhMKDkZhbWlseUluZm9fUzJDEIIQEhUKEEZhbWlseVNlYXJj",
            "aF9DMlMQgxASFQoQRmFtaWx5U2VhcmNoX1MyQxCEEBIbChZGYW1pbHlQbGF5",
            "ZXJPbmxpbmVfUzJDEIUQEhUKEEZhbWlseUNyZWF0ZV9DMlMQhhASFQoQRmFt",
            "aWx5Q3JlYXRlX1MyQxCHEBITCg5GYW1pbHlGaW5kX0MyUxCIEBITCg5GYW1p",
            "bHlGaW5kX1MyQxCJEBITCg5GYW1pbHlKb2luX0MyUxCKEBITCg5GYW1pbHlK",
            "b2luX1MyQxCLEBIWChFGYW1pbHlHZXRDaGF0X0MyUxCMEBIWChFGYW1pbHlH",
            "ZXRDaGF0X1MyQxCNEBIYChNGYW1pbHlTdGFydENoYXRfQzJTEI4QEhgKE0Zh",
            "bWlseVN0YXJ0Q2hhdF9TMkMQjxASGgoVRmFtaWx5U3RhcnREb25hdGVfQzJT",
            "EJAQEhoKFUZhbWlseVN0YXJ0RG9uYXRlX1MyQxCREBITCg5GYW1pbHlRdWl0",
            "X0MyUxCSEBITCg5GYW1pbHlRdWl0X1MyQxCTEBIYChNGYW1pbHlBZ3JlZUpv",
            "aW5fQzJTEJQQEhgKE0ZhbWlseUFncmVlSm9pbl9TMkMQlRASFwoSRmFtaWx5",
            "S2lja1VzZXJfQzJTEJYQEhcKEkZhbWlseUtpY2tVc2VyX1MyQxCXEBIaChVG",
            "YW1pbHlUcmFuc0xlYWRlcl9DMlMQmBASGgoVRmFtaWx5VHJhbnNMZWFkZXJf",
            "UzJDEJkQEhwKF0ZhbWlseUdldERvbmF0ZVNob3BfQzJTEJoQEhwKF0ZhbWls",
            "eUdldERvbmF0ZVNob3BfUzJDEJsQEhwKF0ZhbWlseUJ1eURvbmF0ZVNob3Bf",
            "QzJTEJwQEhwKF0ZhbWlseUJ1eURvbmF0ZVNob3BfUzJDEJ0QEhsKFkZhbWls",
            "eUdldFNjb3JlU2hvcF9DMlMQnhASGwoWRmFtaWx5R2V0U2NvcmVTaG9wX1My",
            "QxCfEBIbChZGYW1pbHlCdXlTY29yZVNob3BfQzJTEKAQEhsKFkZhbWlseUJ1",
            "eVNjb3JlU2hvcF9TMkMQoRBiBnByb3RvMw=="));
      // The empty FileDescriptor array means this descriptor depends on no other proto files. The
      // type info lists Opcode as the only enum and passes null where message type info would go.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] { typeof(global::Protobuf.Opcode), }, null));
    }
    #endregion
  }

}

#endregion Designer generated code
