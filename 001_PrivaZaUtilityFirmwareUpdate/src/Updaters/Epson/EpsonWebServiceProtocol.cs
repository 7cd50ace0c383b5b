/*
 * Builds the XML commands sent to the device and holds the types the replies are read into. A
 * container element, such as printerCommand, holds one or more single-command elements, and
 * XmlSerializer writes each of them under a root name chosen per instance. DirectIOCommand and
 * PrintZReportCommand are fixed container shapes, while EpsonCommandResponse and AddInfo map the
 * response element and its addInfo children.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace PrivaZa.Utility.FirmwareUpdate.Updaters.Epson
{
    public class EpsonCommandContainer
    {
        public readonly string ContainerName;

        public EpsonCommandContainer(string name, IEnumerable<EpsonSingleCommand> commandList)
        {
            ContainerName = name;
            Commands = commandList;
        }

        public IEnumerable<EpsonSingleCommand> Commands { get; set; }

        public static implicit operator XElement(EpsonCommandContainer value)
        {
            // Each command becomes a child of an element named after the container;
            // DirectIOCommand(3217, "01") gives <printerCommand><directIO command="3217" data="01"
            // /></printerCommand>.
            return new XElement(value.ContainerName, value.Commands.Select(cmd => cmd.ToXElement()));
        }
    }

    public class EpsonSingleCommand
    {
        private static readonly ConcurrentDictionary<string, XmlSerializer> Serializers = new ConcurrentDictionary<string, XmlSerializer>();

        /// <summary>
        /// Public but readonly, so XmlSerializer does not write it; it only chooses the element
        /// name in ToXElement.
        /// </summary>
        public readonly string CommandName;

        /// <summary>
        /// XmlSerializer needs a parameterless constructor to accept the type; this one leaves
        /// CommandName null, which ConcurrentDictionary rejects as a key in ToXElement.
        /// </summary>
        public EpsonSingleCommand()
        {
        }

        public EpsonSingleCommand(string name)
        {
            CommandName = name;
        }

        [XmlAttribute(AttributeName = "command")]
        public string Command { get; set; }

        [XmlAttribute(AttributeName = "operator")]
        public string Operator { get; set; }

        [XmlAttribute(AttributeName = "data")]
        public string Data { get; set; }

        public XElement ToXElement()
        {
            var xDoc = new XDocument();
            // Overriding the root per instance lets one class emit directIO, printZReport or any
            // other element name. One serializer per name is kept, as each one builds an assembly.
            var serializer = Serializers.GetOrAdd(CommandName, name => new XmlSerializer(typeof(EpsonSingleCommand), new XmlRootAttribute(name)));
            using (var writer = xDoc.CreateWriter())
            {
                // The single empty namespace entry keeps the xsi and xsd declarations out, and
                // null properties such as an unset Operator are not written, so only the
                // attributes that were set appear.
                serializer.Serialize(writer, this, new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty }));
            }

            return xDoc.Root;
        }
    }

    public class DirectIOCommand : EpsonCommandContainer
    {
        public DirectIOCommand(int command, string data = null)
            : base(
                "printerCommand", // Names of root element for container
                new List<EpsonSingleCommand>
                {
                    new EpsonSingleCommand("directIO") // Name of command root element
                    {
                        Command = command.ToString(), // This attribute will be serialize with name <command>

                        Data = data // This attribute will be serialize with name <data>
                    }
                })
        {
        }
    }

    public class PrintZReportCommand : EpsonCommandContainer
    {
        public PrintZReportCommand()
            : base(
                "printerFiscalReport", // Names of root element for container
                new List<EpsonSingleCommand>
                {
                    new EpsonSingleCommand("printZReport") // Name of command root element
                    {
                        Operator = "01",  // This attribute will be serialize with name <operator>
                    }
                })
        { }
    }

    [XmlRoot(ElementName = "response")]
    public class EpsonCommandResponse
    {
        [XmlElement(ElementName = "addInfo")]
        public AddInfo AddInfo { get; set; }

        /// <summary>
        /// Read from the success attribute as an XML boolean, so true, false, 1 and 0 are accepted
        /// and any other text makes deserialization throw.
        /// </summary>
        [XmlAttribute(AttributeName = "success")]
        public bool Success { get; set; }

        [XmlAttribute(AttributeName = "code")]
        public string Code { get; set; }

        [XmlAttribute(AttributeName = "status")]
        public string Status { get; set; }
    }

    [XmlRoot(ElementName = "addInfo")]
    public class AddInfo
    {
        [XmlElement(ElementName = "elementList")]
        public string ElementList { get; set; }

        [XmlElement(ElementName = "lastCommand")]
        public string LastCommand { get; set; }

        [XmlElement(ElementName = "printerStatus")]
        public string PrinterStatus { get; set; }

        [XmlElement(ElementName = "responseCommand")]
        public string ResponseCommand { get; set; }

        /// <summary>
        /// Raw text that the connection's queries slice by position; a missing element leaves it
        /// null.
        /// </summary>
        [XmlElement(ElementName = "responseData")]
        public string ResponseData { get; set; }
    }
}
