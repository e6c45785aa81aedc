// The property list reader that the game runs with, over the plist-cil package: the editor's reader is not in a build.
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Claunia.PropertyList;

namespace MoreGames
{
    public class PlistElement
    {
        internal NSObject value;
        public string AsString() { return ((NSString)value).Content; }
        public int AsInteger() { return value is NSNumber n ? n.ToInt() : int.Parse(AsString()); }
    }

    public class PlistElementDict : PlistElement
    {
        public Dictionary<string, PlistElement> values = new Dictionary<string, PlistElement>();
    }

    public class PlistDocument
    {
        public PlistElementDict root = new PlistElementDict();

        public void ReadFromString(string text)
        {
            var dict = (NSDictionary)PropertyListParser.Parse(Encoding.UTF8.GetBytes(text));
            root = new PlistElementDict { value = dict, values = dict.ToDictionary(p => p.Key, p => new PlistElement { value = p.Value }) };
        }
    }
}
