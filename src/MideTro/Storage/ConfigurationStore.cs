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
        private static object folder;

        public static object FileName;

        public object FilePath;
        partial void RegisterInstance(ConfigurationStore o);

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConfigurationStore(string o)
        {
            FilePath = "";
            RegisterInstance(this);
            // folder is static, so each new store overwrites it for every instance. FilePath keeps
            // the value built at construction.
            folder = o;
            // This is a plain concatenation with no separator added, so the folder passed in must
            // end with a directory separator.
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
                    // A missing file gives null, and so does an empty one, so callers must handle
                    // a null result.
                    return null;
                }
                string text = "";
                using (System.IO.StreamReader streamReader = new System.IO.StreamReader((string)FilePath, (System.Text.Encoding)GetEncoding()))
                {
                    string item = (string)ReadLine2(streamReader);
                    while (item != null)
                    {
                        // ReadLine strips the line breaks and they are not put back, so the lines
                        // are joined end to end. This suits the single-line JSON that Save writes,
                        // where newlines inside strings are escaped.
                        text = (string)Combine(text, item);
                        item = (string)ReadLine2(streamReader);
                    }
                }
                configurationItem = JsonConvert.DeserializeObject<ConfigurationItem>(text);
            }
            catch (Exception ex)
            {
                // Any failure, including the existence check, is rethrown with a resource-string
                // prefix and the original message, with the original kept as the inner exception.
                throw new System.Exception((string)Combine(GetString(838), GetMessage(ex)), ex);
            }
            return configurationItem;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Save(MideTro.QuickNotes.ConfigurationItem o)
        {
            try
            {
                // Serializing before the delete means a serialization failure leaves the existing
                // file untouched.
                string text = (string)Serialize(o);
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
                    if (textWriter != null)
                    {
                        // Disposing flushes the writer; without it the text may not reach the
                        // file.
                        DisposeResource(textWriter);
                    }
                }
                // This never returns false; every failure is thrown instead.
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

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Combine(object o, object f)
        {
            return string.Concat((string)o, (string)f);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool FileExists(object o)
        {
            return System.IO.File.Exists((string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEncoding()
        {
            return System.Text.Encoding.UTF8;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ReadLine2(object o)
        {
            return ((System.IO.TextReader)o).ReadLine();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DisposeResource(object o)
        {
            ((System.IDisposable)o).Dispose();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetString(int o)
        {
            return global::e.ResourceStrings.xr(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMessage(object o)
        {
            return ((System.Exception)o).Message;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Serialize(object o)
        {
            return Newtonsoft.Json.JsonConvert.SerializeObject(o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DeleteFile(object o)
        {
            System.IO.File.Delete((string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object CreateWriter(object o)
        {
            return System.IO.File.CreateText((string)o);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void WriteText(object o, object text)
        {
            ((System.IO.TextWriter)o).Write((string)text);
        }
    }
}
