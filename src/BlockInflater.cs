/*
 * Decodes a DEFLATE stream block by block as a state machine that can stop whenever input or
 * output room runs out and resume on the next call. Decompress reads bytes from Context and keeps
 * the bit buffer, the current mode and partial table data in fields between calls. It writes
 * decoded bytes into the circular Window: stored blocks are copied in directly, while fixed and
 * dynamic blocks get Huffman tables from HuffmanTreeBuilder and are decoded by Codes.Process,
 * which works on this object's fields. FlushWindow moves pending Window bytes to Context's output
 * buffer and, when ChecksumSource is set, adds them to the Adler-32 sum. A preset dictionary goes
 * in through LoadWindow before decoding starts, and Release drops the buffers afterward.
 */
using System;
using Limilabs;

internal sealed partial class BlockInflater
{
    /// <summary>
    /// Current decoder state. Decompress dispatches on it in a loop, and it persists across calls,
    /// so a call that returns for lack of input resumes at the same step. Bad and Done are left
    /// only through ResetState.
    /// </summary>
    private InflateBlockMode mode;

    #region Fields

    /// <summary>
    /// Bytes of the current stored block still to copy, taken from its 16-bit length, so 0 to
    /// 65535.
    /// </summary>
    internal int StoredRemaining;

    /// <summary>
    /// The 14 header bits of a dynamic block: bits 0-4 hold the literal/length code count minus
    /// 257, bits 5-9 the distance code count minus 1, and bits 10-13 the code-length code count
    /// minus 4.
    /// </summary>
    internal int CodeCounts;

    /// <summary>
    /// Position of the next code length to read in BitTree and DistTree. It is a field so that a
    /// resumed call continues at the same entry.
    /// </summary>
    internal int CodeIndex;

    /// <summary>
    /// Holds the 19 code-length-code lengths first, then is overwritten with the literal/length and
    /// distance lengths. It is reused when large enough and set to null after a data error.
    /// </summary>
    internal int[] CodeLengths; // code lengths
    /// <summary>
    /// One-element arrays passed to the tree builder. DistTree then reads the lookup width from
    /// TableBits[0] and the table start from TableIndex[0].
    /// </summary>
    internal int[] TableBits = new int[1];
    internal int[] TableIndex = new int[1];

    /// <summary>
    /// Decoder for the symbols of fixed and dynamic blocks, set up through Codes.Init before each
    /// such block.
    /// </summary>
    internal InflateCodes Codes = new InflateCodes();

    /// <summary>
    /// 1 when the block being decoded has the final-block bit, which sends the decoder to Dry
    /// instead of Type after it.
    /// </summary>
    internal int LastBlock;

    internal StreamContext Context;
    /// <summary>
    /// Bits are held least significant first: each new input byte is ORed in above the BitCount
    /// bits already held, and consumed bits are shifted off the bottom.
    /// </summary>
    internal int BitCount;
    internal int BitBuffer;
    /// <summary>
    /// Table entries are triples of ints: DistTree reads the bit count at offset 1 and the value at
    /// offset 2 of entry (start + index) * 3. The constructor allocates 4320 ints, which is 1440
    /// triples.
    /// </summary>
    internal int[] HuffmanTable;
    /// <summary>
    /// Circular output buffer. Decoded bytes go in at WritePos and FlushWindow takes them out at
    /// ReadPos, so the bytes from ReadPos up to WritePos, wrapping at WindowSize, are still
    /// pending.
    /// </summary>
    internal byte[] Window;

    internal int
    WindowSize;

    internal int ReadPos;
    internal int WritePos;
    /// <summary>
    /// Only compared with null, to decide whether output is checksummed.
    /// </summary>
    internal object ChecksumSource;

    /// <summary>
    /// Running Adler-32 of all flushed output, mirrored into Context.Adler32.
    /// </summary>
    internal uint Checksum;

    internal HuffmanTreeBuilder Trees = new HuffmanTreeBuilder();

    #endregion

    #region Methods

    internal BlockInflater(StreamContext context, object checksumSource, int windowSize)
    {
        // Allocates the table and window, then starts in Type with a fresh checksum through
        // ResetState.
        Context = context;
        HuffmanTable = new int[4320];
        Window = new byte[windowSize];
        WindowSize = windowSize;
        ChecksumSource = checksumSource;
        mode = InflateBlockMode.Type;
        ResetState();
    }

    /// <summary>
    /// Order in which a dynamic block lists its code-length-code lengths; BitTree stores the n-th
    /// 3-bit value at CodeLengths[CodeLengthOrder[n]].
    /// </summary>
    internal static readonly int[] CodeLengthOrder = new int[] { 16, 17, 18, 0, 8, 7, 9,
                            6, 10, 5, 11, 4, 12, 3, 13, 2, 14, 1, 15 };

    internal uint ResetState()
    {
        // Returns the checksum from before the reset, then clears the bit buffer and marks the
        // window empty by setting both positions to 0. StoredRemaining, CodeLengths and the window
        // bytes are left as they are.
        var previous = Checksum;
        mode = InflateBlockMode.Type;
        BitCount = 0;
        BitBuffer = 0;
        ReadPos = WritePos = 0;

        if (ChecksumSource != null)
        {
            // The checksum restarts from the value Adler32 gives for no data, and only when
            // checksumming is on.
            Context.Adler32 = Checksum = global::Checksum.Adler32(0, null, 0, 0);
        }

        return previous;
    }

    internal int Decompress(int result)
    {
        #region Local depend input values

        // Input position, bit buffer and window position are copied into locals. Every return
        // writes them back to the fields and Context first, so a later call resumes exactly where
        // this one stopped.
        int nextIn = Context.NextIn;
        int availIn = Context.AvailableBytesIn;

        int bits = BitBuffer;
        int bitCount = BitCount;

        int writeIndex = WritePos;
        // Free room in the window. When writing behind the read position, one byte is kept unused
        // so that equal positions always mean empty; otherwise the room runs to the window end.
        // With WindowSize 32768 and ReadPos 100, writeIndex 40 gives 59 and writeIndex 200 gives
        // 32568.
        int space = writeIndex < ReadPos ? ReadPos - writeIndex - 1 : WindowSize - writeIndex;

        #endregion

        int temp;

        #region Program

        while (true)
        {
            switch (mode)
            {
                case InflateBlockMode.Type:
                    // Each pass pulls in one input byte. When input runs out, the state is saved
                    // and the call returns with mode still Type, so the header is read again once
                    // more input arrives.
                    while (bitCount < 3)
                    {
                        if (availIn != 0)
                        {
                            // Consuming input replaces the incoming result with Z_OK.
                            result = ZlibConst.Z_OK;
                        }
                        else
                        {
                            BitBuffer = bits;
                            BitCount = bitCount;
                            Context.AvailableBytesIn = availIn;
                            // TotalBytesIn must be updated before Context.NextIn is overwritten,
                            // because the difference of the two is the number of bytes consumed in
                            // this call.
                            Context.TotalBytesIn += nextIn - Context.NextIn;
                            Context.NextIn = nextIn;
                            WritePos = writeIndex;
                            return FlushWindow(result);
                        }
                        availIn--;
                        bits |= ((Context.InputBuffer[nextIn++]) & 0xff) << bitCount;
                        bitCount += 8;
                    }

                    // Bit 0 of the block header is the final-block flag, and bits 1-2 give the
                    // block type: 0 stored, 1 fixed, 2 dynamic, 3 invalid.
                    temp = bits & 7;
                    LastBlock = temp & 1;

                    switch ((uint)temp >> 1)
                    {
                        // stored blocks
                        case 0:
                            bits >>= 3;
                            bitCount -= 3;
                            // A stored block's length starts on a byte boundary, so after the 3
                            // header bits the rest of the partly used byte is dropped too. With 13
                            // bits held, 3 go as header and 10 & 7 = 2 more are dropped, leaving
                            // 8.
                            temp = bitCount & 7;
                            bits >>= temp;
                            bitCount -= temp;
                            mode = InflateBlockMode.Lens;
                            break;

                        // fixed blocks
                        case 1:
                            int[] literalBits = new int[1];
                            int[] distanceBits = new int[1];
                            int[][] literalTree = new int[1][];
                            int[][] distanceTree = new int[1][];
                            // Fixed blocks use built-in trees. The out arrays receive the lookup
                            // widths and tables, and both trees start at index 0.
                            HuffmanTreeBuilder.BuildFixedTrees(literalBits, distanceBits, literalTree, distanceTree, Context);
                            Codes.Init(literalBits[0], distanceBits[0], literalTree[0], 0, distanceTree[0], 0);

                            bits >>= 3;
                            bitCount -= 3;

                            mode = InflateBlockMode.Codes;
                            break;

                        // dynamic blocks
                        case 2:
                            bits >>= 3;
                            bitCount -= 3;
                            mode = InflateBlockMode.Table;
                            break;

                        case 3:
                            bits >>= 3;
                            bitCount -= 3;
                            mode = InflateBlockMode.Bad;
                            // Block type 3 is rejected with a data error, and the decoder stays in
                            // Bad.
                            Context.Message = Messages.amh(970808332);

                            result = ZlibConst.Z_DATA_ERROR;
                            BitBuffer = bits;
                            BitCount = bitCount;
                            Context.AvailableBytesIn = availIn;
                            Context.TotalBytesIn += nextIn - Context.NextIn;
                            Context.NextIn = nextIn;
                            WritePos = writeIndex;
                            return FlushWindow(result);
                    }
                    break;

                case InflateBlockMode.Lens:
                    // Gathers LEN and its ones' complement NLEN. The bit count is a multiple of 8
                    // after the alignment, so the loop stops at exactly 32 bits, which is why both
                    // values can be cleared at once afterward.
                    while (bitCount < 32)
                    {
                        if (availIn != 0)
                        {
                            result = ZlibConst.Z_OK;
                        }
                        else
                        {
                            BitBuffer = bits;
                            BitCount = bitCount;
                            Context.AvailableBytesIn = availIn;
                            Context.TotalBytesIn += nextIn - Context.NextIn;
                            Context.NextIn = nextIn;
                            WritePos = writeIndex;
                            return FlushWindow(result);
                        }
                        availIn--;
                        bits |= ((Context.InputBuffer[nextIn++]) & 0xff) << bitCount;
                        bitCount += 8;
                    }

                    // The upper 16 bits must be the complement of the lower 16. For LEN 5, bits is
                    // 0xFFFA0005 and the complement of the upper half is 0x0005, so the block is
                    // accepted.
                    if ((((~bits) >> 16) & 0xffff) != (bits & 0xffff))
                    {
                        mode = InflateBlockMode.Bad;
                        Context.Message = Messages.amh(970808363);
                        result = ZlibConst.Z_DATA_ERROR;
                        BitBuffer = bits;
                        BitCount = bitCount;
                        Context.AvailableBytesIn = availIn;
                        Context.TotalBytesIn += nextIn - Context.NextIn;
                        Context.NextIn = nextIn;
                        WritePos = writeIndex;
                        return FlushWindow(result);
                    }

                    StoredRemaining = bits & 0xffff;
                    bits = bitCount = 0;

                    // A zero-length stored block moves straight on to the next block, or to Dry if
                    // it was the last.
                    mode = StoredRemaining != 0 ? InflateBlockMode.Stored : LastBlock != 0 ? InflateBlockMode.Dry : InflateBlockMode.Type;
                    break;

                case InflateBlockMode.Stored:
                    // Returning here with no input keeps mode Stored and StoredRemaining, so
                    // copying resumes on the next call.
                    if (availIn == 0)
                    {
                        BitBuffer = bits;
                        BitCount = bitCount;
                        Context.AvailableBytesIn = availIn;
                        Context.TotalBytesIn += nextIn - Context.NextIn;
                        Context.NextIn = nextIn;
                        WritePos = writeIndex;
                        return FlushWindow(result);
                    }

                    if (space == 0)
                    {
                        // When writing has reached the window end and the reader has moved on from
                        // 0, writing wraps to the start.
                        if (writeIndex == WindowSize && ReadPos != 0)
                        {
                            writeIndex = 0;
                            space = writeIndex < ReadPos ? ReadPos - writeIndex - 1 : WindowSize - writeIndex;
                        }
                        if (space == 0)
                        {
                            // Still no room: flush to free window space, then recompute the room
                            // and try the wrap again. If the window is still full, the call
                            // returns so that the caller can drain output.
                            WritePos = writeIndex;
                            result = FlushWindow(result);
                            writeIndex = WritePos;
                            space = writeIndex < ReadPos ? ReadPos - writeIndex - 1 : WindowSize - writeIndex;
                            if (writeIndex == WindowSize && ReadPos != 0)
                            {
                                writeIndex = 0;
                                space = writeIndex < ReadPos ? ReadPos - writeIndex - 1 : WindowSize - writeIndex;
                            }
                            if (space == 0)
                            {
                                BitBuffer = bits;
                                BitCount = bitCount;
                                Context.AvailableBytesIn = availIn;
                                Context.TotalBytesIn += nextIn - Context.NextIn;
                                Context.NextIn = nextIn;
                                WritePos = writeIndex;
                                return FlushWindow(result);
                            }
                        }
                    }

                    result = ZlibConst.Z_OK;

                    // Copies as much of the block as the input and the window room allow, at most
                    // StoredRemaining bytes.
                    temp = StoredRemaining;
                    if (temp > availIn)
                    {
                        temp = availIn;
                    }
                    if (temp > space)
                    {
                        temp = space;
                    }
                    System.Array.Copy(Context.InputBuffer, nextIn, Window, writeIndex, temp);
                    nextIn += temp;
                    availIn -= temp;
                    writeIndex += temp;
                    space -= temp;

                    StoredRemaining -= temp;
                    if (StoredRemaining != 0)
                    {
                        break;
                    }
                    // The block is finished only when StoredRemaining reaches 0; otherwise the
                    // loop comes back to Stored.
                    mode = LastBlock != 0 ? InflateBlockMode.Dry : InflateBlockMode.Type;
                    break;

                case InflateBlockMode.Table:
                    while (bitCount < 14)
                    {
                        if (availIn != 0)
                        {
                            result = ZlibConst.Z_OK;
                        }
                        else
                        {
                            BitBuffer = bits;
                            BitCount = bitCount;
                            Context.AvailableBytesIn = availIn;
                            Context.TotalBytesIn += nextIn - Context.NextIn;
                            Context.NextIn = nextIn;
                            WritePos = writeIndex;
                            return FlushWindow(result);
                        }
                        availIn--;
                        bits |= ((Context.InputBuffer[nextIn++]) & 0xff) << bitCount;
                        bitCount += 8;
                    }

                    // The 14 bits hold the three count fields described at CodeCounts.
                    CodeCounts = temp = bits & 0x3fff;

                    // A 5-bit count above 29 in either field is rejected, which caps the tables at
                    // 286 literal/length codes and 30 distance codes.
                    if (((temp & 0x1f) > 29) || (((temp >> 5) & 0x1f) > 29))
                    {
                        mode = InflateBlockMode.Bad;
                        Context.Message = Messages.amh(970808776);
                        result = ZlibConst.Z_DATA_ERROR;
                        BitBuffer = bits;
                        BitCount = bitCount;
                        Context.AvailableBytesIn = availIn;
                        Context.TotalBytesIn += nextIn - Context.NextIn;
                        Context.NextIn = nextIn;
                        WritePos = writeIndex;
                        return FlushWindow(result);
                    }
                    // Total entries needed are (257 + literal field) + (1 + distance field). With
                    // both fields at 29 that is 316.
                    temp = 258 + (temp & 0x1f) + ((temp >> 5) & 0x1f);
                    if (CodeLengths == null || CodeLengths.Length < temp)
                    {
                        CodeLengths = new int[temp];
                    }
                    else
                    {
                        // A reused array is cleared only over the entries this block uses.
                        for (int i = 0; i < temp; i++)
                        {
                            CodeLengths[i] = 0;
                        }
                    }

                    bits >>= 14;
                    bitCount -= 14;

                    CodeIndex = 0;
                    mode = InflateBlockMode.BitTree;
                    break;

                case InflateBlockMode.BitTree:
                    // Reads 4 + (CodeCounts >> 10) three-bit lengths, between 4 and 19; the rest
                    // of the 19 are then set to 0.
                    while (CodeIndex < 4 + (CodeCounts >> 10))
                    {
                        while (bitCount < 3)
                        {
                            if (availIn != 0)
                            {
                                result = ZlibConst.Z_OK;
                            }
                            else
                            {
                                BitBuffer = bits;
                                BitCount = bitCount;
                                Context.AvailableBytesIn = availIn;
                                Context.TotalBytesIn += nextIn - Context.NextIn;
                                Context.NextIn = nextIn;
                                WritePos = writeIndex;
                                return FlushWindow(result);
                            }
                            availIn--;
                            bits |= ((Context.InputBuffer[nextIn++]) & 0xff) << bitCount;
                            bitCount += 8;
                        }
                        CodeLengths[CodeLengthOrder[CodeIndex++]] = bits & 7;

                        bits >>= 3;
                        bitCount -= 3;
                    }
                    while (CodeIndex < 19)
                    {
                        CodeLengths[CodeLengthOrder[CodeIndex++]] = 0;
                    }

                    // The code-length tree is requested with a 7-bit lookup width.
                    TableBits[0] = 7;
                    temp = Trees.BuildBitLengthTree(CodeLengths, TableBits, TableIndex, HuffmanTable, Context);

                    // A nonzero result aborts the call. Only Z_DATA_ERROR also leaves the decoder in
                    // Bad.
                    if (temp != ZlibConst.Z_OK)
                    {
                        result = temp;
                        if (result == ZlibConst.Z_DATA_ERROR)
                        {
                            CodeLengths = null;
                            mode = InflateBlockMode.Bad;
                        }
                        BitBuffer = bits;
                        BitCount = bitCount;
                        Context.AvailableBytesIn = availIn;
                        Context.TotalBytesIn += nextIn - Context.NextIn;
                        Context.NextIn = nextIn;
                        WritePos = writeIndex;
                        return FlushWindow(result);
                    }

                    CodeIndex = 0;
                    mode = InflateBlockMode.DistTree;
                    break;

                case InflateBlockMode.DistTree:
                    while (true)
                    {
                        temp = CodeCounts;
                        // Loops until all literal/length and distance lengths are read; CodeIndex
                        // carries over if a call returns partway.
                        if (CodeIndex >= 258 + (temp & 0x1f) + ((temp >> 5) & 0x1f))
                        {
                            break;
                        }

                        temp = TableBits[0];
                        while (bitCount < temp)
                        {
                            if (availIn != 0)
                            {
                                result = ZlibConst.Z_OK;
                            }
                            else
                            {
                                BitBuffer = bits;
                                BitCount = bitCount;
                                Context.AvailableBytesIn = availIn;
                                Context.TotalBytesIn += nextIn - Context.NextIn;
                                Context.NextIn = nextIn;
                                WritePos = writeIndex;
                                return FlushWindow(result);
                            }
                            availIn--;
                            bits |= ((Context.InputBuffer[nextIn++]) & 0xff) << bitCount;
                            bitCount += 8;
                        }

                        // Decodes one symbol: the low TableBits[0] bits select an entry whose
                        // offset 1 holds the code's bit count and offset 2 the decoded value.
                        temp = HuffmanTable[(TableIndex[0] + (bits & BitMasks.LowBits[temp])) * 3 + 1];

                        int code = HuffmanTable[(TableIndex[0] + (bits & BitMasks.LowBits[temp])) * 3 + 2];
                        // Values 0 to 15 are plain code lengths and consume only the code bits.
                        if (code < 16)
                        {
                            bits >>= temp;
                            bitCount -= temp;
                            CodeLengths[CodeIndex++] = code;
                        }
                        else
                        {
                            // 16 repeats the previous length 3 to 6 times using 2 extra bits. 17
                            // repeats zero 3 to 10 times using 3 extra bits, and 18 repeats zero
                            // 11 to 138 times using 7 extra bits. For 17 with an extra value of 5,
                            // 3 + 5 = 8 zeros are written.
                            int extraBits = code == 18 ? 7 : code - 14;
                            int repeat = code == 18 ? 11 : 3;

                            // The code bits and extra bits are gathered together before any are
                            // consumed, so when input runs out the symbol is decoded again from
                            // scratch on the next call.
                            while (bitCount < temp + extraBits)
                            {
                                if (availIn != 0)
                                {
                                    result = ZlibConst.Z_OK;
                                }
                                else
                                {
                                    BitBuffer = bits;
                                    BitCount = bitCount;
                                    Context.AvailableBytesIn = availIn;
                                    Context.TotalBytesIn += nextIn - Context.NextIn;
                                    Context.NextIn = nextIn;
                                    WritePos = writeIndex;
                                    return FlushWindow(result);
                                }
                                availIn--;
                                bits |= ((Context.InputBuffer[nextIn++]) & 0xff) << bitCount;
                                bitCount += 8;
                            }
                            bits >>= temp;
                            bitCount -= temp;

                            repeat += (bits & BitMasks.LowBits[extraBits]);
                            bits >>= extraBits;
                            bitCount -= extraBits;

                            int index = CodeIndex;
                            temp = CodeCounts;
                            // A repeat may not run past the total count, and code 16 needs a
                            // previous length to copy.
                            if (index + repeat > 258 + (temp & 0x1f) + ((temp >> 5) & 0x1f) || ((code == 16) && index < 1))
                            {
                                CodeLengths = null;
                                mode = InflateBlockMode.Bad;
                                Context.Message = Messages.amh(970808822);

                                result = ZlibConst.Z_DATA_ERROR;
                                BitBuffer = bits;
                                BitCount = bitCount;
                                Context.AvailableBytesIn = availIn;
                                Context.TotalBytesIn += nextIn - Context.NextIn;
                                Context.NextIn = nextIn;
                                WritePos = writeIndex;
                                return FlushWindow(result);
                            }
                            code = code == 16 ? CodeLengths[index - 1] : 0;

                            do
                            {
                                CodeLengths[index++] = code;
                            } while (--repeat != 0);

                            CodeIndex = index;
                        }
                    }

                    // Lookup widths of 9 for literal/length and 6 for distance. Both trees go into
                    // HuffmanTable, and their start indices come back in literalTreeStart and
                    // distanceTreeStart.
                    TableIndex[0] = -1;
                    int[] literalLookupBits = new int[] { 9 };
                    int[] distanceLookupBits = new int[] { 6 };
                    int[] literalTreeStart = new int[1];
                    int[] distanceTreeStart = new int[1];

                    temp = CodeCounts;
                    // Builds both trees from the collected lengths: the first 257 + literal field
                    // entries are literal/length lengths, and the next 1 + distance field entries
                    // are distance lengths.
                    temp = Trees.BuildDynamicTrees(257 + (temp & 0x1f),
                    1 + ((temp >> 5) & 0x1f),
                    CodeLengths, literalLookupBits, distanceLookupBits, literalTreeStart, distanceTreeStart, HuffmanTable, Context);

                    // As with the code-length tree, only Z_DATA_ERROR moves the decoder to Bad;
                    // other errors just return.
                    if (temp != ZlibConst.Z_OK)
                    {
                        if (temp == ZlibConst.Z_DATA_ERROR)
                        {
                            CodeLengths = null;
                            mode = InflateBlockMode.Bad;
                        }
                        result = temp;

                        BitBuffer = bits;
                        BitCount = bitCount;
                        Context.AvailableBytesIn = availIn;
                        Context.TotalBytesIn += nextIn - Context.NextIn;
                        Context.NextIn = nextIn;
                        WritePos = writeIndex;
                        return FlushWindow(result);
                    }

                    // Both trees live in HuffmanTable and are told apart by the start indices the
                    // builder returned.
                    Codes.Init(literalLookupBits[0], distanceLookupBits[0], HuffmanTable, literalTreeStart[0], HuffmanTable, distanceTreeStart[0]);

                    mode = InflateBlockMode.Codes;
                    break;

                case InflateBlockMode.Codes:
                    // Codes.Process(this, ...) works on the fields, so the locals are written back
                    // before the call and reloaded after it.
                    BitBuffer = bits;
                    BitCount = bitCount;
                    Context.AvailableBytesIn = availIn;
                    Context.TotalBytesIn += nextIn - Context.NextIn;
                    Context.NextIn = nextIn;
                    WritePos = writeIndex;
                    result = Codes.Process(this, result);

                    // Any result other than Z_STREAM_END is passed up after a flush.
                    if (result != ZlibConst.Z_STREAM_END)
                    {
                        return FlushWindow(result);
                    }
                    result = ZlibConst.Z_OK;

                    // Codes.Process may have moved the input, bit buffer and window positions, so
                    // the locals are reloaded from the fields before continuing.
                    nextIn = Context.NextIn;
                    availIn = Context.AvailableBytesIn;
                    bits = BitBuffer;
                    bitCount = BitCount;
                    writeIndex = WritePos;
                    space = writeIndex < ReadPos ? ReadPos - writeIndex - 1 : WindowSize - writeIndex;

                    if (LastBlock == 0)
                    {
                        mode = InflateBlockMode.Type;
                    }
                    else
                    {
                        mode = InflateBlockMode.Dry;
                    }
                    break;

                case InflateBlockMode.Dry:
                    // Dry drains the window before reporting the end. While output is still
                    // pending, the call returns and stays in Dry, so the next call flushes again.
                    WritePos = writeIndex;
                    result = FlushWindow(result);
                    writeIndex = WritePos;
                    space = writeIndex < ReadPos ? ReadPos - writeIndex - 1 : WindowSize - writeIndex;
                    if (ReadPos != writeIndex)
                    {
                        BitBuffer = bits;
                        BitCount = bitCount;
                        Context.AvailableBytesIn = availIn;
                        Context.TotalBytesIn += nextIn - Context.NextIn;
                        Context.NextIn = nextIn;
                        WritePos = writeIndex;
                        return FlushWindow(result);
                    }
                    mode = InflateBlockMode.Done;
                    break;

                case InflateBlockMode.Done:
                    // The decoder stays here, so every later call returns Z_STREAM_END again.
                    result = ZlibConst.Z_STREAM_END;
                    BitBuffer = bits;
                    BitCount = bitCount;
                    Context.AvailableBytesIn = availIn;
                    Context.TotalBytesIn += nextIn - Context.NextIn;
                    Context.NextIn = nextIn;
                    WritePos = writeIndex;
                    return FlushWindow(result);

                case InflateBlockMode.Bad:
                    // Bad is terminal, so every later call returns Z_DATA_ERROR.
                    result = ZlibConst.Z_DATA_ERROR;
                    BitBuffer = bits;
                    BitCount = bitCount;
                    Context.AvailableBytesIn = availIn;
                    Context.TotalBytesIn += nextIn - Context.NextIn;
                    Context.NextIn = nextIn;
                    WritePos = writeIndex;
                    return FlushWindow(result);

                default:
                    // Any mode not handled above gives Z_STREAM_ERROR.
                    result = ZlibConst.Z_STREAM_ERROR;
                    BitBuffer = bits;
                    BitCount = bitCount;
                    Context.AvailableBytesIn = availIn;
                    Context.TotalBytesIn += nextIn - Context.NextIn;
                    Context.NextIn = nextIn;
                    WritePos = writeIndex;
                    return FlushWindow(result);
            }
        }
        #endregion
    }

    internal void Release()
    {
        // Resets the state, then drops the window and the table, which decoding needs, so the
        // object can't decode afterward.
        ResetState();
        Window = null;
        HuffmanTable = null;
    }

    internal void LoadWindow(byte[] data, int offset, int length)
    {
        // Places preset dictionary bytes at the window start as history. ReadPos equals WritePos,
        // so none of these bytes is flushed as output. length must not exceed WindowSize.
        System.Array.Copy(data, offset, Window, 0, length);
        ReadPos = WritePos = length;
    }

    internal int IsFinished()
    {
        // Returns 1 only while the decoder waits for a stored block's length words, and 0 in every
        // other mode.
        return mode == InflateBlockMode.Lens ? 1 : 0;
    }

    /** Flush as much pending output as possible. */
    internal int FlushWindow(int result)
    {
        // Copies pending bytes in at most two runs: first up to WritePos or the window end, then
        // from 0 to WritePos after a wrap. Each run is capped by Context.AvailableBytesOut. For
        // example, WindowSize 32768, ReadPos 32000 and WritePos 500 copy 768 bytes, then 500.
        for (int pass = 0; pass < 2; pass++)
        {
            int count;
            if (pass == 0)
            {
                // compute number of bytes to copy as far as end of
                // window
                count = (ReadPos <= WritePos ? WritePos : WindowSize) - ReadPos;
            }
            else
            {
                // end of byte block
                count = WritePos - ReadPos;
            }

            // work to be done?
            if (count == 0)
            {
                // Z_BUF_ERROR is kept only when bytes are pending but none could be copied.
                // Otherwise it becomes Z_OK.
                if (result == ZlibConst.Z_BUF_ERROR)
                {
                    result = ZlibConst.Z_OK;
                }
                return result;
            }

            if (count > Context.AvailableBytesOut)
                count = Context.AvailableBytesOut;
            if (count != 0 && result == ZlibConst.Z_BUF_ERROR)
            {
               result = ZlibConst.Z_OK;
            }

            // The output counters are updated with the capped count.
            Context.AvailableBytesOut -= count;
            Context.TotalBytesOut += count;

            if (ChecksumSource != null)
            {
                // The checksum covers the bytes about to be copied, read from the window.
                Context.Adler32 = Checksum = global::Checksum.Adler32(Checksum, Window, ReadPos, count);
            }

            System.Array.Copy(Window, ReadPos, Context.OutputBuffer, Context.NextOut, count);
            Context.NextOut += count;
            ReadPos += count;

            // set read pointer
            if (ReadPos == WindowSize && pass == 0)
            {
                // Reaching the window end in the first pass wraps ReadPos to 0, and WritePos too
                // if it also sat at the end, so the second pass copies from the start. Otherwise
                // one pass is enough.
                ReadPos = 0;
                if (WritePos == WindowSize)
                    WritePos = 0;
            }
            else
            {
                break;
            }
        }

        return result;
    }

    #endregion
}
