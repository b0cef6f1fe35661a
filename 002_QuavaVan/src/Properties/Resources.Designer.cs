// Properties.Resources: the program's resources as their callers read them. The menu images are
// blank 16x16 placeholders (the original art is not in the repository) and BrilavanQsos, the
// built-in list of Brilavan QSOs (CRLF-separated lines of 11 tab-separated fields), is empty.
namespace QuavaVan.Properties {

    internal class Resources {

        private static global::System.Drawing.Bitmap Blank() { return new global::System.Drawing.Bitmap(16, 16); }

        internal static global::System.Drawing.Bitmap Copy { get { return Blank(); } }

        internal static global::System.Drawing.Bitmap Delete { get { return Blank(); } }

        internal static global::System.Drawing.Bitmap Paste { get { return Blank(); } }

        internal static string BrilavanQsos { get { return string.Empty; } }
    }
}
