/*
 * Reads and writes whole XML definition files with XmlSerializer, one file per call, always as
 * UTF-8.
 */
using System.IO;
using System.Text;
using System.Threading;
using System.Xml;
using System.Xml.Serialization;

namespace Welbetor.IA.iPCS.CENTUMVP.ENG.UACS.Builder.EngDataProvider
{
    public class XMLEngDataSerializer
    {
       private static SemaphoreSlim _semaphore = new SemaphoreSlim(1, 1);

        public T ReadXMLEngData<T>(string dbFilePath)
        {
            XmlSerializer ser = new XmlSerializer(typeof(T));
            // CheckCharacters false lets the reader accept characters outside the XML character
            // range instead of throwing.
            XmlReaderSettings readerSettings = new XmlReaderSettings { CheckCharacters = false };

            using (StreamReader sr = new StreamReader(dbFilePath, Encoding.UTF8))
            using (XmlReader xr = XmlReader.Create(sr, readerSettings))
            {
                return (T)ser.Deserialize(xr);
            }
        }

        public bool WriteXMLEngData<T>(string dbFilePath, T db)
        {
            XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
            // Mapping the empty prefix to the empty namespace stops the serializer from adding xsi
            // and xsd declarations to the root element.
            namespaces.Add(string.Empty, string.Empty);

            XmlSerializer serializer = new XmlSerializer(typeof(T));
            // FileMode.Create truncates an existing file, and FileShare.None keeps other handles
            // off the file while writing.
            using (FileStream fs = new FileStream(dbFilePath, FileMode.Create, FileAccess.Write,
                FileShare.None))
            using (StreamWriter w = new StreamWriter(fs, Encoding.UTF8))
            {
                serializer.Serialize(w, db, namespaces);
                w.Flush();
            }
            // Reaching here means the write finished; failures come out as exceptions, never as
            // false.
            return true;
        }

    }
}
