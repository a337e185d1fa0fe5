/*
 * Reads and writes a ConfigurationItem as JSON in one file. The file's path is the configuration
 * folder joined to a file name taken from a resource string. The static constructor sets that name
 * before any instance exists, and the instance constructor builds FilePath from it. Load and Save
 * then use FilePath through small static helpers that wrap file, text and JSON calls. Load returns
 * null when no file is there. Both Load and Save rethrow any failure as a new exception whose
 * message puts a resource string before the original message, with the original kept as the inner
 * exception.
 */
using MideTro.QuickNotes;
using e;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace MideTro.Storage
{
    internal partial class ConfigurationStore
    {
        /// <summary>
        /// Static, so each new instance overwrites it and all instances share the last folder
        /// passed in.
        /// </summary>
        private static object folder;

        public static object FileName;

        public object FilePath;
        partial void RegisterInstance(ConfigurationStore instance);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigurationStore(string configurationFolder)
        {
            FilePath = "";
            RegisterInstance(this);
            folder = configurationFolder;
            // Combine is plain concatenation with no separator inserted, so configurationFolder
            // must already end with one for the file to land inside that folder.
            FilePath = Combine(folder, FileName);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public MideTro.QuickNotes.ConfigurationItem Load()
        {
            MideTro.QuickNotes.ConfigurationItem configurationItem = null;

            try
            {
                if (!FileExists(FilePath))
                {
                    // A missing file is not an error: the caller gets null rather than a default
                    // configuration, and this return bypasses the catch.
                    return null;
                }
                string text = "";
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader((string)FilePath, (System.Text.Encoding)GetEncoding()))
                {
                    string item = (string)ReadLine(streamReader);
                    while (item != null)
                    {
                        // Lines are joined with nothing between them, so line breaks in the file
                        // are dropped before the text is deserialized.
                        text = (string)Combine(text, item);
                        item = (string)ReadLine(streamReader);
                    }
                }
                configurationItem = JsonConvert.DeserializeObject<ConfigurationItem>(text);
            }
            catch (Exception ex)
            {
                throw new System.Exception((string)Combine(GetString(838), GetMessage(ex)), ex);
            }
            return configurationItem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Save(MideTro.QuickNotes.ConfigurationItem configuration)
        {
            try
            {
                // Serializing runs before the delete, so an object that fails to serialize leaves
                // the previous file in place.
                string text = (string)Serialize(configuration);
                if (FileExists(FilePath))
                {
                    DeleteFile(FilePath);
                }
                System.IO.TextWriter textWriter = (System.IO.TextWriter)CreateWriter(FilePath);
                try
                {
                    WriteText(textWriter, text);
                }
                finally
                {
                    // Disposing in finally flushes and closes the writer even when the write
                    // throws.
                    if (textWriter != null)
                    {
                        DisposeResource(textWriter);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                throw new System.Exception((string)Combine(GetString(918), GetMessage(ex)), ex);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static ConfigurationStore()
        {
            folder = "";
            FileName = GetString(992);
        }

        /// <summary>
        /// string.Concat treats a null argument as empty, so a null part yields just the other
        /// part.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Combine(object first, object second)
        {
            return string.Concat((string)first, (string)second);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object path)
        {
            return System.IO.File.Exists((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEncoding()
        {
            return System.Text.Encoding.UTF8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadLine(object reader)
        {
            // Returns null at the end of the stream, which ends the read loop in Load.
            return ((System.IO.TextReader)reader).ReadLine();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeResource(object resource)
        {
            ((System.IDisposable)resource).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetString(int id)
        {
            return global::e.ResourceStrings.xr(id);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMessage(object exception)
        {
            return ((System.Exception)exception).Message;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Serialize(object value)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFile(object path)
        {
            System.IO.File.Delete((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateWriter(object path)
        {
            // File.CreateText creates the file or overwrites an existing one and writes UTF-8, the
            // same encoding Load reads with.
            return System.IO.File.CreateText((string)path);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteText(object writer, object text)
        {
            ((System.IO.TextWriter)writer).Write((string)text);
        }
    }
}
