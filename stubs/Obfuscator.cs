// Stand-in for the obfuscator's runtime. The shipped build's hidden-string table is hidden on purpose:
// this stand-in decodes nothing. xr(id) answers the id's number as text, unless a test's own call to
// Set has chosen a text for that id.
using System.Collections.Generic;

namespace e
{
    public static class ResourceStrings
    {
        private static readonly Dictionary<int, string> texts = new Dictionary<int, string>();

        public static object xr(int id)
        {
            lock (texts)
            {
                string text;
                return texts.TryGetValue(id, out text) ? text : id.ToString();
            }
        }

        public static void Set(int id, string text)
        {
            lock (texts)
            {
                texts[id] = text;
            }
        }
    }
}

namespace App.Startup
{
    // Stand-in for the obfuscator's start-up hook: it has nothing to prepare here.
    public static class Bootstrapper
    {
        public static void Prepare()
        {
        }
    }
}
