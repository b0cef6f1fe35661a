/*
 * Guesses the text encoding of a file. A recognised byte order mark decides at once. Otherwise the
 * whole file is decoded in turn as UTF-8, ISO-8859-1 and UTF-7, using a decoder that throws on bad
 * bytes, and the first encoding that reads to the end wins. Each attempt opens the file afresh,
 * and null means none of them fitted.
 */
using System.IO;
using System.Text;

namespace QuavaVan {
    class EncodingDetection {
        public static Encoding GetEncoding(string filename)
        {
            // Read the BOM
            //
            Encoding enc = GetEncodingByBOM(filename);
            if ( enc != null ) return enc;

            // Positively identify UTF-8 by parsing
            //
            enc = GetEncodingByParsing(filename, Encoding.UTF8);
            // UTF-8 is tried before the single-byte encodings, so a file of plain ASCII, which
            // decodes under all of them, is reported as UTF-8.
            if (enc != null) return enc;

            // Then ISO-8859-1, then UTF-7
            //
            enc = GetEncodingByParsing(filename, Encoding.GetEncoding("iso-8859-1"));
            if (enc != null) return enc;

            enc = GetEncodingByParsing(filename, Encoding.UTF7);
            if (enc != null) return enc;

            return null;
        }

        private static Encoding GetEncodingByBOM(string filename)
        {
            // Read the BOM
            var byteOrderMark = new byte[4];
            using (var file = new FileStream(filename, FileMode.Open, FileAccess.Read))
            {
                file.Read(byteOrderMark, 0, 4);
            }

            // Analyze the BOM
            if (byteOrderMark[0] == 0x2b && byteOrderMark[1] == 0x2f && byteOrderMark[2] == 0x76) return Encoding.UTF7;
            if (byteOrderMark[0] == 0xef && byteOrderMark[1] == 0xbb && byteOrderMark[2] == 0xbf) return Encoding.UTF8;
            // This four-byte test must come before the two-byte UTF-16LE test below, because a
            // UTF-32LE mark also begins with FF FE and would otherwise be taken as UTF-16LE.
            if (byteOrderMark[0] == 0xff && byteOrderMark[1] == 0xfe && byteOrderMark[2] == 0 && byteOrderMark[3] == 0) return Encoding.UTF32; //UTF-32LE
            if (byteOrderMark[0] == 0xff && byteOrderMark[1] == 0xfe) return Encoding.Unicode; //UTF-16LE
            if (byteOrderMark[0] == 0xfe && byteOrderMark[1] == 0xff) return Encoding.BigEndianUnicode; //UTF-16BE
            if (byteOrderMark[0] == 0 && byteOrderMark[1] == 0 && byteOrderMark[2] == 0xfe && byteOrderMark[3] == 0xff) return new UTF32Encoding(true, true); //UTF-32BE
            return null;    // no BOM found
        }

        private static Encoding GetEncodingByParsing(string filename, Encoding encoding)
        {
            // The exception fallbacks make any invalid byte sequence throw while reading, and the
            // empty catch turns that into a null result. BodyName selects the same encoding again,
            // this time with those strict fallbacks attached.
            var encodingVerifier = Encoding.GetEncoding(encoding.BodyName, new EncoderExceptionFallback(), new DecoderExceptionFallback());
            try
            {
                // With BOM detection on, a mark in the file can replace the verifying encoding,
                // and CurrentEncoding then returns that encoding rather than the argument.
                using (var textReder = new StreamReader(filename, encodingVerifier, detectEncodingFromByteOrderMarks: true))
                {
                    while (!textReder.EndOfStream)
                    {
                        textReder.ReadLine();   // in order to increment the stream position
                    }

                    // all text parsed ok
                    return textReder.CurrentEncoding;
                }
            }
            catch { }

            return null;    // character decoding failed
        }
    }
}
