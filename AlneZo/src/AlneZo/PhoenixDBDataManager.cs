/*
 * Keeps one object of type T as an XML string under a single key in PhoenixDBPlayerPrefs. The
 * constructor loads it once into a cached field, and Get returns that cached instance. Save
 * serializes the object it is given and writes it under the same key, but does not replace the
 * cached instance.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;
using UnityEngine;

namespace AlneZo
{
    /// <summary>
    /// T needs a parameterless constructor because Load returns new T() for a missing key, and
    /// XmlSerializer also builds T that way when it reads.
    /// </summary>
    public class PhoenixDBDataManager<T> where T : new()
    {
        private T stats;
        private string key;

        public PhoenixDBDataManager(string filename)
        {
            key = filename;
            stats = Load();
        }

        public T Get()
        {
            return stats;
        }

        private T Load()
        {
            // A missing key gives a default-constructed T, so the first run starts from T's field
            // defaults rather than null.
            if (!PhoenixDBPlayerPrefs.HasKey(key))
            {
                return new T();
            }

            string data = PhoenixDBPlayerPrefs.GetString(key);
            // Nothing catches an exception from DeserializeObject here, so a malformed stored
            // string makes the constructor throw.
            T stats = DeserializeObject(data);
            return stats;
        }

        public void Save(T stats)
        {
            string data = SerializeObject(stats);
            PhoenixDBPlayerPrefs.SetString(key, data);
            PhoenixDBPlayerPrefs.Save();
        }

        string SerializeObject(T pObject)
        {
            string XmlizedString = null;
            MemoryStream memoryStream = new MemoryStream();
            XmlSerializer xs = new XmlSerializer(typeof(T));
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            xs.Serialize(xmlTextWriter, pObject);
            memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
            // The stream's full byte array is turned back into text with UTF8ByteArrayToString,
            // and that text is what Save stores.
            XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
            return XmlizedString;
        }

        T DeserializeObject(string pXmlizedString)
        {
            XmlSerializer xs = new XmlSerializer(typeof(T));
            MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
            XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
            // DTD processing is prohibited and no resolver is set, so stored text that contains a
            // DOCTYPE throws instead of being parsed.
            XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            return (T)xs.Deserialize(XmlReader.Create(memoryStream, readerSettings));
        }

        static string UTF8ByteArrayToString(byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            string constructedString = encoding.GetString(characters);
            return constructedString;
        }

        static byte[] StringToUTF8ByteArray(string pXmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            byte[] byteArray = encoding.GetBytes(pXmlString);
            return byteArray;
        }
    }
}
