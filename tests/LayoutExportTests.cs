/*
 * Checks LayoutExportManager's two-way conversion of layout text. In that text, the line after
 * each [FIELD] marker holds either a field's display name or an encoded reference to its qualified
 * name. The file also checks two unrelated helpers: the string encryptor's round trip and the
 * logger's line format. The constructor fills the hidden-string table with chosen texts, so that
 * markers, prefix, suffix and error text are known to each test. Reference builds the exact text
 * the encoder should write for a given name.
 */
using System;
using System.Text;
using Act.Framework.Contacts;
using Act.UI;
using Tables4Act.Core;
using Tables4Act.Export;
using Xunit;

namespace Tests
{
    public class LayoutExportTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each test, so every test gets a fresh host;
        /// this initializer runs before the constructor sets the strings.
        /// </summary>
        private readonly ActApplication app = Ui.Host();

        public LayoutExportTests()
        {
            SetLayoutStrings();
        }

        // Arbitrary texts for the encoder's hidden strings; prefix and suffix are 8 and 9 long.
        internal static void SetLayoutStrings()
        {
            e.ResourceStrings.Set(3880, "\r\n");
            e.ResourceStrings.Set(4118, "[FIELD]");
            e.ResourceStrings.Set(4298, ".");
            e.ResourceStrings.Set(4304, "<field::");
            e.ResourceStrings.Set(4324, "::field/>");
            e.ResourceStrings.Set(4346, "[NOT FOUND]");
            e.ResourceStrings.Set(4238, "Layout error: ");
            e.ResourceStrings.Set(4188, "SPECIAL");
            e.ResourceStrings.Set(4924, "WHITEBOARD");
        }

        internal static string Reference(string qualifiedName)
        {
            // Example: "TBL_CONTACT.WHITEBOARD" becomes "<field::" plus the Base64 of its UTF-8
            // bytes plus "::field/>".
            return "<field::" + Convert.ToBase64String(Encoding.UTF8.GetBytes(qualifiedName)) + "::field/>";
        }

        private static string Lines(params string[] lines)
        {
            // Output joins lines with Environment.NewLine and also ends with one, so expected
            // texts are built the same way.
            return string.Join(Environment.NewLine, lines) + Environment.NewLine;
        }

        [Fact]
        public void Encode_replaces_each_field_line_after_a_marker()
        {
            // Trace: " whiteboard " after a marker is trimmed and matched case-insensitively to
            // TBL_CONTACT.WHITEBOARD, "No Such Field" becomes [NOT FOUND], the empty line is
            // dropped, and the last "Whiteboard" has no marker before it and stays as it is.
            string encoded = LayoutExportManager.EncodeLayoutForImport(CRecordType.Contact, "Header\r\n[FIELD]\r\n whiteboard \r\n[FIELD]\r\nNo Such Field\r\n\r\nWhiteboard");
            Assert.Equal(Lines("Header", "[FIELD]", Reference("TBL_CONTACT.WHITEBOARD"), "[FIELD]", "[NOT FOUND]", "Whiteboard"), encoded);
        }

        [Fact]
        public void Encode_looks_only_at_the_fields_of_the_layout_type()
        {
            // Company fields have no whiteboard, so the same name is not found.
            string encoded = LayoutExportManager.EncodeLayoutForImport(CRecordType.Company, "[FIELD]\r\nWhiteboard");
            Assert.Equal(Lines("[FIELD]", "[NOT FOUND]"), encoded);
        }

        [Fact]
        public void Decode_turns_references_back_into_display_names()
        {
            // Lower-case names still resolve, a field that no longer exists decodes to an empty
            // line, and a reference to "special" is expected to come back as Whiteboard.
            string layout = string.Join("\r\n", "[FIELD]", Reference("tbl_contact.whiteboard"), "[FIELD]", Reference("TBL_CONTACT.GONE"), "[FIELD]", Reference("special"));
            Assert.Equal(Lines("[FIELD]", "Whiteboard", "[FIELD]", "", "[FIELD]", "Whiteboard"), LayoutExportManager.DecodeLayoutForExport(CRecordType.Contact, layout));
        }

        [Fact]
        public void Both_fail_with_the_error_prefix_on_bad_input()
        {
            // "too short" is 9 characters, shorter than prefix plus suffix (8 + 9 = 17), so it
            // cannot be a reference.
            Exception decode = Assert.Throws<Exception>(() => LayoutExportManager.DecodeLayoutForExport(CRecordType.Contact, "[FIELD]\r\ntoo short"));
            Assert.StartsWith("Layout error: ", decode.Message);
            Exception encode = Assert.Throws<Exception>(() => LayoutExportManager.EncodeLayoutForImport(CRecordType.Contact, null));
            Assert.StartsWith("Layout error: ", encode.Message);
        }

        [Fact]
        public void StringEncryptor_gives_back_the_text_it_encrypted()
        {
            Crypto.StringEncryptor encryptor = new Crypto.StringEncryptor();
            // The non-ASCII letters check that the round trip keeps characters beyond ASCII.
            string secret = encryptor.Encrypt("Grüße, world");
            Assert.NotEqual("Grüße, world", secret);
            Assert.Equal("Grüße, world", encryptor.Decrypt(secret));
        }

        [Fact]
        public void Logger_writes_each_line_with_its_level_and_prompts_errors()
        {
            Tables4Act.Utilities.Logger logger = Tables4Act.Utilities.Logger.GetInstance;
            logger.Log("plain line");
            // The error must also show a message box with the same text, and it must be written
            // after the info line, as the last line of the log.
            Ui.Modal(() => logger.LogAndPromptError("broken line"), Ui.MessageBox("broken line"));
            string[] lines = System.IO.File.ReadAllLines(logger.LogFile);
            Assert.EndsWith("\tINFO\tplain line", lines[lines.Length - 2]);
            Assert.EndsWith("\tERROR\tbroken line", lines[lines.Length - 1]);
        }
    }
}
