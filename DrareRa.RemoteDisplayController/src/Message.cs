/*
 * The base wire format for every display message: a type tag plus the sender's IPv4 address and
 * port, written and read as JSON by DataContractJsonSerializer. Subclasses set the tag in their
 * constructors. Their typed Deserialise methods pass their own type to the internal reader.
 */
namespace DrareRa.RemoteDisplayController
{
    using System;
    using System.Runtime.Serialization;
    using System.Runtime.Serialization.Json;
    using System.IO;

    [DataContract]
    public class Message
    {
        [DataMember]
        public MessageType MessageType;
        
        [DataMember]
        public long IpAddress;

        [DataMember]
        public int Port;

        public Message()
        {
            // Every message takes the local address that ConnectionInformation looked up once.
            this.IpAddress = ConnectionInformation.IpAddress;
        }

        /// <summary>
        /// Chaining to this() fills in the address before the port is stored.
        /// </summary>
        public Message(int port) : this()
        {
            this.Port = port;
        }

        public string Serialize()
        {
            // Uses the runtime type, so data members declared in subclasses are written too.
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(this.GetType());

            MemoryStream stream = new MemoryStream();
            serializer.WriteObject(stream, this);
            // Rewinds so the reader starts at the first byte written.
            stream.Position = 0;
            StreamReader sr = new StreamReader(stream);

            return sr.ReadToEnd();
        }

        /// <summary>
        /// The caller names the concrete type, the JSON is read as that contract, and the result
        /// comes back as Message for the caller to cast.
        /// </summary>
        internal static Message Deserialise(Type type, byte[] bytes)
        {
            DataContractJsonSerializer serializer = new DataContractJsonSerializer(type);

            MemoryStream stream = new MemoryStream(bytes);
            Message deserialised = (Message)serializer.ReadObject(stream);
            stream.Close();

            return deserialised;
        }
    }
}
