/*
 * Keeps attributes that this version does not handle, so they survive a load and save.
 * New_GetOtherData copies each attribute whose name starts with the prefix into a new dictionary,
 * and New_GetOtherDatas files that dictionary in a shared store under a key. New_SetOtherData
 * later writes the stored pairs back onto an element.
 */
using System.Collections.Generic;
using System.Xml;

namespace CXML_XMLHelper
{
    //保存本版本不认识的属性，打开和保存时原样保留
    public static class XMLHelper
    {
        public static Dictionary<string, string> New_GetOtherData(XmlElement e, string prefix)
        {
            Dictionary<string, string> data = new Dictionary<string, string>();
            foreach (XmlAttribute a in e.Attributes)
            {
                if (a.Name.StartsWith(prefix)) data[a.Name] = a.Value;
            }
            return data;
        }

        public static void New_GetOtherDatas(Dictionary<string, Dictionary<string, string>> store, string key, Dictionary<string, string> data)
        {
            // A repeated key replaces the dictionary stored earlier.
            store[key] = data;
        }

        public static void New_SetOtherData(XmlElement e, string key, Dictionary<string, Dictionary<string, string>> store)
        {
            // A key that was never stored leaves the element unchanged.
            if (!store.ContainsKey(key)) return;
            foreach (KeyValuePair<string, string> kv in store[key]) e.SetAttribute(kv.Key, kv.Value);
        }
    }
}
