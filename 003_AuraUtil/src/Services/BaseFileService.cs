/*
 * File-reading helpers: lazy line-by-line reading from a supplied stream and whole-file text
 * reading.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Aura.Util.Services
{
    public class BaseFileService : IBaseFileService
    {
        /// <summary>
        /// The stream is opened only when enumeration starts and is disposed when it ends or is
        /// abandoned; each new enumeration calls streamProvider again.
        /// </summary>
        public IEnumerable<string> ReadLines(Func<Stream> streamProvider, Encoding encoding)
        {
            using var stream = streamProvider();
            using var reader = new StreamReader(stream, encoding);
            string line;
            while ((line = reader.ReadLine()) is not null)
                yield return line;
        }

        public string ReadText(string path)
        {
            return File.ReadAllText(path);
        }
    }
}
