/*
 * Writes a rundown to disk as UTF-8 XML after stamping it with the running app version and mapping
 * it to RundownDTO. A plain save also points the rundown at the new file and clears its modified
 * flag, while backups and exports leave both alone so the open rundown stays tied to its own file.
 */
using AutoMapper;
using DrareRa.ServiceList;
using NLog;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace DrareRa.ServiceList {

    public class ServiceListSaver {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        private IMapper mapper;

        /// <summary>
        /// Constructor
        /// </summary>
        public ServiceListSaver(IMapper mapper) {
            this.mapper = mapper;
        }

        public void SaveToFile(Rundown serviceList, string filename, bool exporting = false, bool backup = false) {
            // Stamped even for backups and exports, so the in-memory rundown's version changes in
            // every case.
            serviceList.Version = DrareRaApp.CurrentVersion;
            if (!backup && !exporting) {
                serviceList.Filename = filename;
            }
            // Maps with a mapper from DrareRaApp.CreateMapper rather than the injected mapper
            // field.
            RundownDTO serviceListDTO = DrareRaApp.CreateMapper().Map<RundownDTO>(serviceList);
            //Finally serialize the data and save it to disk
            XmlSerializer serializer = new XmlSerializer(typeof(RundownDTO));
            // false means an existing file is overwritten, not appended to.
            TextWriter textWriter = new StreamWriter(filename, false, Encoding.UTF8);
            serializer.Serialize(textWriter, serviceListDTO);
            textWriter.Close();
            if (!backup && !exporting) {
                serviceList.SetModified(false);
            }
        }
    }
}
