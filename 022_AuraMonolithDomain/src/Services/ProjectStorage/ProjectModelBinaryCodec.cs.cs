/*
 * Turns stored project model bytes into raw model bytes. Bytes that already look like a model are
 * returned as they are; anything else is Base64-decoded and must then look like a model, or
 * InvalidDataException is thrown. The model check accepts a gzip header, a binary STL whose length
 * matches its triangle count, or text starting with "solid".
 */
using System;
using System.Buffers;
using System.Buffers.Binary;
using System.Buffers.Text;
using System.IO;

namespace Aura.Monolith.Domain.Services.ProjectStorage;

public static class ProjectModelBinaryCodec
{
    public static ReadOnlyMemory<byte> Decode(byte[] stored)
    {
        if (IsModel(stored))
        {
            // Returns the stored array itself without copying.
            return stored;
        }

        var raw = new byte[Base64.GetMaxDecodedFromUtf8Length(stored.Length)];
        // Treated as the final block, and the whole input must be consumed, so trailing non-Base64
        // bytes are rejected.
        var status = Base64.DecodeFromUtf8(stored, raw, out var consumed, out var written, true);
        if (status != OperationStatus.Done || consumed != stored.Length || !IsModel(raw.AsSpan(0, written)))
        {
            throw new InvalidDataException("Project model is not a supported STL payload");
        }

        return raw.AsMemory(0, written);
    }

    static bool IsModel(ReadOnlySpan<byte> bytes)
    {
        if (bytes.Length >= 2 && bytes[0] == 0x1F && bytes[1] == 0x8B)
            return true;
        // Binary STL has an 80-byte header, a 4-byte little-endian triangle count and 50 bytes per
        // triangle; a count of 2 means 84 + 100 = 184 bytes. The ulong math keeps large counts
        // from overflowing.
        if (bytes.Length >= 84 && (84UL + BinaryPrimitives.ReadUInt32LittleEndian(bytes.Slice(80, 4)) * 50UL == (ulong)bytes.Length))
            return true;
        // Leading tabs, line feeds, carriage returns and spaces are skipped before looking for the
        // ASCII STL keyword.
        while (!bytes.IsEmpty)
        {
            var current = bytes[0];
            if (current is 9 or 10 or 13 or 32)
            {
                bytes = bytes.Slice(1);
                continue;
            }

            break;
        }

        return bytes.StartsWith("solid"u8);
    }
}
