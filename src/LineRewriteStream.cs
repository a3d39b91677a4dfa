/*
 * Copies a source stream's text into memory line by line, replacing every line break with a single
 * \n, then serves that copy as a seekable stream. The constructor reads the source to its end at
 * once, so later changes to the source are not seen, and every Stream member delegates to the
 * in-memory buffer.
 */
using System.IO;
    class LineRewriteStream : Stream
    {
        /// <summary>
        /// Holds the whole rewritten text; reads, writes, seeks and length changes all act on this
        /// buffer and never on the source.
        /// </summary>
        private readonly MemoryStream content;

        public LineRewriteStream(Stream source)
        {
            this.content = new MemoryStream();
            StreamWriter streamWriter = new StreamWriter(this.content);
            streamWriter.NewLine = "\n";
            StreamReader streamReader = new StreamReader(source);
            while (true)
            {
                // ReadLine strips \n, \r\n or a lone \r, so "a\r\nb" becomes "a\nb\n"; the last
                // line always gains a trailing \n, and an empty source gives an empty buffer.
                string value = streamReader.ReadLine();
                if (value == null)
                {
                    break;
                }
                streamWriter.WriteLine(value);
            }
            // Flush pushes the writer's buffered bytes into content before rewinding; disposing
            // the writer instead would also close content.
            streamWriter.Flush();
            // Rewinding makes the first Read start at byte 0 instead of at the end of the copied
            // text.
            this.content.Position = 0L;
        }

        public override void Close()
        {
            this.content.Close();
        }

        public override void Flush()
        {
            this.content.Flush();
        }

        public override long Seek(long offset, SeekOrigin origin)
        {
            return this.content.Seek(offset, origin);
        }

        public override void SetLength(long value)
        {
            this.content.SetLength(value);
        }

        public override int Read(byte[] buffer, int offset, int count)
        {
            return this.content.Read(buffer, offset, count);
        }

        public override int ReadByte()
        {
            return this.content.ReadByte();
        }

        public override void Write(byte[] buffer, int offset, int count)
        {
            // Writes overwrite or extend the buffer at the current Position, the same position
            // that reads use.
            this.content.Write(buffer, offset, count);
        }

        public override void WriteByte(byte value)
        {
            this.content.WriteByte(value);
        }

        public override bool CanRead
        {
            get
            {
                return this.content.CanRead;
            }
        }

        public override bool CanSeek
        {
            get
            {
                return this.content.CanSeek;
            }
        }

        public override bool CanTimeout
        {
            get
            {
                return this.content.CanTimeout;
            }
        }

        public override bool CanWrite
        {
            get
            {
                return this.content.CanWrite;
            }
        }

        public override long Length
        {
            get
            {
                return this.content.Length;
            }
        }

        public override long Position
        {
            get
            {
                return this.content.Position;
            }
            set
            {
                this.content.Position = value;
            }
        }
    }
