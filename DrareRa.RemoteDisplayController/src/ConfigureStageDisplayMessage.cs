/*
 * Carries a StageConfig to a display, tagged ConfigureStageDisplay. It uses the same JSON round
 * trip as the other Message subclasses.
 */
namespace DrareRa.RemoteDisplayController
{
    using System.Runtime.Serialization;
    using DrareRa.DataStructures;

    [DataContract]
    public class ConfigureStageDisplayMessage : Message
    {
        [DataMember]
        public StageConfig Configuration;

        public ConfigureStageDisplayMessage()
        {
            this.MessageType = MessageType.ConfigureStageDisplay;
        }

        /// <summary>
        /// The port overload chains to the base, so the local IPv4 address is filled in before the
        /// tag is set.
        /// </summary>
        public ConfigureStageDisplayMessage(int port) : base(port)
        {
            this.MessageType = MessageType.ConfigureStageDisplay;
        }

        /// <summary>
        /// Reads the bytes as a ConfigureStageDisplayMessage contract and casts the base result
        /// back to this type.
        /// </summary>
        public static new ConfigureStageDisplayMessage Deserialise(byte[] bytes)
        {
            return (ConfigureStageDisplayMessage)Message.Deserialise(typeof(ConfigureStageDisplayMessage), bytes);
        }
    }
}
